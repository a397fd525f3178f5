using UnityEngine;
using UnityEngine.UI;

public class RandomIcon : MonoBehaviour {

    public Sprite[] listIconToChoice;

    // Use this for initialization
    void Start()
    {
        // Picks one icon at random each time the object starts. listIconToChoice must not be
        // empty.
        int randomIndex = Random.Range(0, listIconToChoice.Length);
        gameObject.GetComponent<Image>().overrideSprite = listIconToChoice[randomIndex];
    }
    // Update is called once per frame
    void Update()
    {

    }
}
