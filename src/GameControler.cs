/*
 * Runs one round of a tap game. At start it picks one of ten sprite sets, a goal sprite from that
 * set with a random tint for the hint, and a background colour, then counts down a warm-up once a
 * second before switching to Playing. While playing, each click raycasts at the pointer, and a hit
 * Shape is flagged for removal. A hit gains a point if its sprite is the goal, and otherwise costs
 * a point and a life. Every hit also shortens GeneratorScript's spawn and removal delays, and
 * losing the last life sets GameOver and calls UIManagerPlaying.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameControler : MonoBehaviour
{
    public const int MAX_SCORE = 9999;
    public ObscuredInt MAX_HEALTH = 3;

    public Text scoreLabel;
    public Text hintLabel;
    public Image hintImage;

    public GameObject backGround;
    public Color[] colorRandomForBG;

    public Sprite[] spriteList1;
    public Sprite[] spriteList2;
    public Sprite[] spriteList3;
    public Sprite[] spriteList4;
    public Sprite[] spriteList5;
    public Sprite[] spriteList6;
    public Sprite[] spriteList7;
    public Sprite[] spriteList8;
    public Sprite[] spriteList9;
    public Sprite[] spriteList10;

    public Sprite[] listSpriteShape;
    /// <summary>
    /// Jagged array of the ten sprite sets, filled in Awake so that Start's ChooseSpriteList can
    /// draw from it.
    /// </summary>
    public Sprite[][] listChooseSprite = new Sprite[10][];
    public ShapeControl shapePrefabs;
    public static GameControler Instance;

    public Image healthIcon1;
    public Image healthIcon2;
    public Image healthIcon3;
    public Sprite randomGoalShape;

    public GameObject touchSound;
    public GameObject gameOverSound;

	public enum GameState{ WarmUp, Playing, Pause, GameOver }
	public GameState stateGame;

	public ObscuredInt score;
    private ObscuredInt health = 3;
    private int timeWarmUpCount;

    public int timeDelayWarmUp = 5;
    private int IsVibrateOn;


    public int maxNumbOfSpriteShape = 10;

    void Awake()
    {
        // Start replaces this array with the chosen set, so maxNumbOfSpriteShape sets its size
        // only until then.
        listSpriteShape = new Sprite[maxNumbOfSpriteShape];
        listChooseSprite[0] = spriteList1;
        listChooseSprite[1] = spriteList2;
        listChooseSprite[2] = spriteList3;
        listChooseSprite[3] = spriteList4;
        listChooseSprite[4] = spriteList5;
        listChooseSprite[5] = spriteList6;
        listChooseSprite[6] = spriteList7;
        listChooseSprite[7] = spriteList8;
        listChooseSprite[8] = spriteList9;
        listChooseSprite[9] = spriteList10;
    }

    void Start()
    {
        Time.timeScale = 1;
        ChooseSpriteList();
        ChooseBackGroundColor();

        score = 0;
        health = MAX_HEALTH;
        UpdateScore();

        stateGame = GameState.WarmUp;
        // Example: with timeDelayWarmUp 5 the label shows 5, and WarmUpHint then shows 4, 3, 2
        // (with READY!) and 1 a second apart. On the next call it shows score 0 and starts play,
        // about five seconds after Start.
        timeWarmUpCount = timeDelayWarmUp;
        scoreLabel.text = timeWarmUpCount.ToString();
        hintImage.enabled = true;
        hintLabel.enabled = true;
        Invoke("WarmUpHint", 1);
		// Any stored value above zero turns on vibration for lost lives.
		IsVibrateOn = PlayerPrefs.GetInt (UIManagerMainMenu.opVibratePrefName);
        Instance = this;
        Debug.Log(stateGame);

    } 


    void Update()
    {
        if (stateGame == GameState.Playing)
        {
            CheckTouchingShape();
        }
    }


    void ChooseSpriteList()
    {
        int indexSpriteSet = Random.Range(0, listChooseSprite.Length);
        listSpriteShape = listChooseSprite[indexSpriteSet];

        // The goal comes from the chosen set, and ShapeControl picks its sprites from the same
        // listSpriteShape, so spawned shapes can match it.
        int randomIndex = Random.Range(0, listSpriteShape.Length);
        randomGoalShape = listSpriteShape[randomIndex];
        hintImage.overrideSprite = randomGoalShape;
        int colorIndex = Random.Range(0, shapePrefabs.colorChoice.Length);
        hintImage.material.color = shapePrefabs.colorChoice[colorIndex];
    }

    void ChooseBackGroundColor()
    {
        int colorIndex = Random.Range(0, colorRandomForBG.Length);
        backGround.GetComponent<Renderer>().material.color = colorRandomForBG[colorIndex];
    }

    void WarmUpHint()
    {
        if (timeWarmUpCount > 1)
        {
            timeWarmUpCount--;
            scoreLabel.text = timeWarmUpCount.ToString();
            if (timeWarmUpCount == 2)
            {
                hintLabel.text = "READY!";
            }
            Invoke("WarmUpHint", 1);
        }
        else if (timeWarmUpCount <= 1)
        {
            UpdateScore();
            hintImage.enabled = false;
            hintLabel.enabled = false;
            stateGame = GameState.Playing;
        }
    }

    void CheckTouchingShape()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A raycast with a zero direction from the pointer's world point returns the collider
            // lying under that point.
            RaycastHit2D hitObj = Physics2D.Raycast(worldPoint, Vector2.zero);
            if (hitObj.collider != null && hitObj.collider.gameObject.CompareTag("Shape"))
            {
                // The shape is only flagged here; GeneratorScript's RemoveShape drops it from its
                // list and destroys it in its next Update.
                hitObj.collider.gameObject.GetComponent<ShapeControl>().IsRemove = true;

                // The sprite is compared by reference with the goal and the tint is ignored, so a
                // goal shape scores whatever its colour.
                if (hitObj.collider.gameObject.GetComponent<SpriteRenderer>().sprite == randomGoalShape)
                {
                    score++;
                    touchSound.GetComponent<AudioSource>().Play();
                }
                else
                {
                    score--;
                    UpdateHealth();
                }
                UpdateScore();
                UpdateSpeedSpawnAndRemoveShape();

            }

        }
    }

    void UpdateScore()
    {
        // Score is clamped to 0..MAX_SCORE, so a wrong tap at score 0 gives -1, which is reset to
        // 0.
        if (score <= 0)
        {
            score = 0;
        }
        if(score > MAX_SCORE)
        {
            score = MAX_SCORE;
        }
        scoreLabel.text = score.ToString();
    }

    void MissEffect()
    {
        CameraShake.Instance.IsCameraShake = true;
		if(IsVibrateOn > 0)
		{
			Handheld.Vibrate();
		}
    }


    public void UpdateHealth()
    {
        // Each call removes one life and hides one icon: at 3 the first icon is hidden, at 2 the
        // second, and at 1 or less the third, which also ends the game.
        if (health == 3)
        {
            health--;
            healthIcon1.enabled = false;
        }
        else if (health == 2)
        {
            health--;
            healthIcon2.enabled = false;
        }
        else if (health <= 1)
        {
            health--;
            healthIcon3.enabled = false;
            DoGameOver();
        }
        // Every lost life shakes the camera and may vibrate, whether it comes from a wrong tap or
        // from ShapeControl when a goal shape expires.
        MissEffect();
    }

    void DoGameOver()
    {
        stateGame = GameState.GameOver;
        UIManagerPlaying.Instance.DoGameOver();
        gameOverSound.GetComponent<AudioSource>().Play();
    }

    void UpdateSpeedSpawnAndRemoveShape()
    {
        // Each hit, right or wrong, lowers the spawn delay by 0.02 s and the removal delay by 0.03
        // s while each is above its minimum. From the defaults, removal goes 2.5 to 1.51 after 33
        // hits and to 1.48 on the 34th, slightly below 1.5.
        if(GeneratorScript.Instance.delaySpawn > GeneratorScript.Instance.minDelaySpawn)
        {
            GeneratorScript.Instance.delaySpawn -= 0.02f;
        }
        if(GeneratorScript.Instance.delayRemove > GeneratorScript.Instance.minDelayRemove)
        {
            GeneratorScript.Instance.delayRemove -= 0.03f;
        }
    }
}
