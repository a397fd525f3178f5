/*
 * Sets up a spawned shape with a random tint, a sprite from GameControler's chosen set and a scale
 * between 0.3 and 0.5. After GeneratorScript's current delayRemove it flags the shape for removal,
 * and a life is lost if the expiring shape shows the goal sprite.
 */
using UnityEngine;

public class ShapeControl : MonoBehaviour
{
    public float delayRemove;
    public Color[] colorChoice;
    public bool IsRemove;

	void Start () {
        IsRemove = false;
        delayRemove = GeneratorScript.Instance.delayRemove;
        int colorIndex = Random.Range(0, colorChoice.Length);
        float scaleF = Random.Range(0.3f, 0.5f);
        int spriteIndex = Random.Range(0, GameControler.Instance.listSpriteShape.Length);
        gameObject.GetComponent<Renderer>().material.color = colorChoice[colorIndex];
        gameObject.GetComponent<SpriteRenderer>().sprite = GameControler.Instance.listSpriteShape[spriteIndex];
        gameObject.transform.localScale = new Vector2(scaleF, scaleF);
        Invoke("RemoveShape", delayRemove);
	}

    void Update()
    {
       
    }

    void RemoveShape()
    {
        IsRemove = true;
        if(gameObject.GetComponent<SpriteRenderer>().sprite == GameControler.Instance.randomGoalShape)
        {
            GameControler.Instance.UpdateHealth();
        }
    }


}
