/*
 * Spawns shapes at random, non-overlapping places inside the main camera's view and deletes them
 * once they are flagged. GenerateShape reschedules itself every delaySpawn seconds, but it creates
 * a shape only while the game is Playing and at most maxShapeDraw shapes are tracked. Shapes set
 * their own IsRemove flag when they time out or are tapped. Each Update collects the flagged
 * shapes, drops them from the list and destroys them. On GameOver every tracked shape is flagged,
 * so the field empties in that same Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneratorScript : MonoBehaviour
{
    List<GameObject> _listCurrentShape;

    public GameObject shapePrefab;

    float _cameraHeight;
    float _cameraWidth;
    public float minDelaySpawn = 0.3f;
    public float minDelayRemove = 1.5f;

    public float delaySpawn = 1f;
    public float delayRemove = 2.5f;
    public int maxShapeDraw = 50;
    public static GeneratorScript Instance;

    void Start()
    {
        _listCurrentShape = new List<GameObject>();
        // Orthographic size is half the view height; for example, size 5 with aspect 0.5625 gives
        // a 10 by 5.625 world-unit area.
        _cameraHeight = 2 * Camera.main.orthographicSize;
        _cameraWidth = _cameraHeight * Camera.main.aspect;
        Invoke("GenerateShape", delaySpawn);
        Instance = this;
    }

    void Update()
    {
        if(GameControler.Instance.stateGame == GameControler.GameState.GameOver)
        {
            foreach (GameObject shape in _listCurrentShape)
            {
                shape.GetComponent<ShapeControl>().IsRemove = true;
            }
        }
        RemoveShape();

    }

    void GenerateShape()
    {
        if (GameControler.Instance.stateGame == GameControler.GameState.Playing
            && _listCurrentShape.Count <= maxShapeDraw)
        {
            GameObject gameShape = Instantiate(shapePrefab);
            // The bounds are read before the new shape's Start applies its random scale, so they
            // reflect the prefab's size.
            float targetHalfHeight = gameShape.GetComponent<Renderer>().bounds.size.y / 2f;
            float targetHalfWidth = gameShape.GetComponent<Renderer>().bounds.size.x / 2f;
            // The upper limit keeps a fixed 0.33 margin below the top edge, while the other edges
            // are inset by the shape's half size.
            float topPoint = _cameraHeight / 2f - 0.33f;
            float rightPoint = _cameraWidth / 2f - targetHalfWidth;
            float heightPoint = _cameraHeight / 2f - targetHalfHeight;
            float posX = Random.Range(-rightPoint, rightPoint);
            float posY = Random.Range(-heightPoint, topPoint);
            // New positions are drawn until IsGoodPosition accepts one, with no cap on the number
            // of attempts.
            while(true)
            {
                if(IsGoodPosition(posX, posY,targetHalfWidth, targetHalfHeight) == true)
                {
                    break;
                }
                posX = Random.Range(-rightPoint, rightPoint);
                posY = Random.Range(-heightPoint, topPoint);
            }
            gameShape.transform.position = new Vector2(posX, posY);
            _listCurrentShape.Add(gameShape);
        }
        // The call is rescheduled in every state, so a lowered delaySpawn applies from the next
        // call.
        Invoke("GenerateShape", delaySpawn);
    }

    bool IsGoodPosition(float posX, float posY, float targetHalfWidth, float targetHalfHeight)
    {
        bool IsGood = true;
        foreach(GameObject shape in _listCurrentShape)
        {
            float shapeHalfHeight = shape.GetComponent<Renderer>().bounds.size.y / 2f;
            float shapeHalfWidth = shape.GetComponent<Renderer>().bounds.size.x / 2f;
            float shapeRightPoint = shape.transform.position.x + shapeHalfWidth;
            float shapeLeftPoint = shape.transform.position.x - shapeHalfWidth;
            float shapeTopPoint = shape.transform.position.y + shapeHalfHeight;
            float shapeBotPoint = shape.transform.position.y - shapeHalfHeight;
            // This is an axis-aligned box test with inclusive edges, so boxes that merely touch
            // count as overlapping.
            if(posX + targetHalfWidth >= shapeLeftPoint && posX - targetHalfWidth <= shapeRightPoint
                && posY + targetHalfHeight >= shapeBotPoint && posY - targetHalfHeight <= shapeTopPoint)
            {
                IsGood = false;
                break;
            }
        }
        return IsGood;
    }

    void RemoveShape()
    {
        // Flagged shapes are gathered in a separate list first because removing items from
        // _listCurrentShape during its foreach would throw.
        List<GameObject> removeList = new List<GameObject>();
        foreach (GameObject shape in _listCurrentShape)
        {
            if (shape.GetComponent<ShapeControl>().IsRemove == true)
            {
                removeList.Add(shape);
            }
        }
        foreach(GameObject remove in removeList)
        {
            _listCurrentShape.Remove(remove);
            Destroy(remove);
        }
    }


}
