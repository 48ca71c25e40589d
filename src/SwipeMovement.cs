/*
 * Drives the player: turns mouse or touch swipes into one-step moves on a grid (x from -1 to 1, y
 * from 1 to 3) that the transform eases toward, and tracks distance, power-up counts kept in
 * PlayerPrefs, and the start and game-over flow. StartGame begins a run by starting CrystalSpawn,
 * WorldSpawn and MapGeneration on the linked objects; an obstacle hit without a shield stops all
 * three and shows the results. The power-up methods spend a stored count and hand the effect to
 * CollectCrystals coroutines, and they are refused while a power-up is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[System.Serializable]
public class SwipeMovement : MonoBehaviour
{
/// <summary>
/// Minimum swipe length is Screen.width divided by this; for example, a 1080 px wide screen gives
/// 72 px.
/// </summary>
float fSensitivity = 15;
float fInitialX;
float fInitialY;
float fFinalX;
float fFinalY;
float inputX;
float inputY;
float slope;
float fDistance;
/// <summary>
/// Swipe state: 0 idle, 1 tracking a press, 2 a swipe was recognised during this press.
/// </summary>
int iTouchStateFlag;
SwipeDirection sSwipeDirection;
public Vector3 myTransform;
/// <summary>
/// Target grid cell the player eases toward; each recognised swipe changes it by one step.
/// </summary>
public float x;
public float y;
public Vector3 Velocity = Vector3.zero;
public float Speed;
public float Score;
public float HighScore;
public Text InGameScoreShow;
public bool StartedGame;
public bool GameOver;
public bool AbleToMove;
public GameObject BeginScene;
public bool FirstTimePlaying;
public GameObject TutorialObject;
public GameObject GameOverObject;
public GameObject InGameObject;
public Text DynamiteTapText;
public Text FreezeTimeText;
public Text InvisableText;
public Text ShieldText;
public Text HeadStartText;
public GameObject HeadStartObject;
public Text CurrentScore;
public Text HighScoreText;
public GameObject NewBestDistance;

public int DynamiteTapAmount;
public int FreezeTimeAmount;
public int InvisableAmount;
public int ShieldAmount;
/// <summary>
/// ShieldUsed allows only one shield per scene load; ShieldActive stays true until an obstacle hit
/// uses it up.
/// </summary>
public bool ShieldUsed;
public bool ShieldActive;
public GameObject ShieldTexture;

/// <summary>
/// SmoothDamp velocity state for the volume and pitch fade-out after game over, kept between
/// frames.
/// </summary>
public float Vel1;
public float Vel2;
public GameObject CrystalObject;

public GameObject MapObject;
public GameObject ObstacleObject;

public bool AdShowing;
public bool AdObject;
public void Start ()
{
    fInitialX   = 0;
    fInitialY   = 0;
    fFinalX     = 0;
    fFinalY     = 0;
    inputX      = 0;
    inputY      = 0;
    
    iTouchStateFlag     = 0;
    sSwipeDirection     = SwipeDirection.Null;
    
    y=2;
    x=0;

    // Resets the time scale, which Update raises during play and Tutorial sets to 0.
    Time.timeScale = 1;
    HighScore = PlayerPrefs.GetFloat("HighScore", 0);
    // Each power-up count defaults to 3 when it was never saved.
    DynamiteTapAmount = PlayerPrefs.GetInt("DynamiteTapAmount", 3);
    FreezeTimeAmount = PlayerPrefs.GetInt("FreezeTimeAmount", 3);
    InvisableAmount = PlayerPrefs.GetInt("InvisableAmount", 3);
    ShieldAmount = PlayerPrefs.GetInt("ShieldAmount", 3);

    // The key stays 0 until TutorialOff writes 1.
    if(PlayerPrefs.GetInt("FirstTimePlaying", 0) == 0) FirstTimePlaying = true;
    else FirstTimePlaying = false;
}
public void Update ()
{
    Vector3 movePosition = new Vector3(x, y, 0);
    if(StartedGame && !AdShowing)
    {
    // Eases toward the grid target over about Speed seconds, while timeScale rises by 0.0075 per
    // scaled second so the game speeds up steadily.
    transform.position = Vector3.SmoothDamp(transform.position, movePosition, ref Velocity, Speed);
    Time.timeScale += 0.0075f * Time.deltaTime;   
    }
    if(GameOver)
    {
    Camera.main.audio.volume = Mathf.SmoothDamp(Camera.main.audio.volume, 0, ref Vel1, 3);
    Camera.main.audio.pitch = Mathf.SmoothDamp(Camera.main.audio.pitch, 0, ref Vel2, 3);
    }
    // z - 2z is -z, so a map at z = -120.5 shows 120.5m.
    Score = MapObject.transform.position.z - MapObject.transform.position.z*2;
    InGameScoreShow.text = Score.ToString("f1") + "m";
    
    DynamiteTapText.text = DynamiteTapAmount.ToString();
    FreezeTimeText.text = FreezeTimeAmount.ToString();
    InvisableText.text = InvisableAmount.ToString();
    ShieldText.text = ShieldAmount.ToString();       

        // A press starts tracking from the current pointer position.
        if(iTouchStateFlag == 0 && Input.GetMouseButtonDown(0))
        {
            fInitialX           = Input.mousePosition.x;
            fInitialY           = Input.mousePosition.y;
            sSwipeDirection     = SwipeDirection.Null;
            iTouchStateFlag     = 1;
        }
        // While tracking, the drag so far is checked again each frame; once it passes the
        // threshold the player moves and tracking ends, so one press moves at most once.
        if(iTouchStateFlag == 1)
        {
            fFinalX             = Input.mousePosition.x;
            fFinalY             = Input.mousePosition.y;

            sSwipeDirection     = swipeDirection();

            if(sSwipeDirection != SwipeDirection.Null)
                iTouchStateFlag = 2;
        }
        // State 2 drops straight back to idle, and a new swipe needs a new press because
        // GetMouseButtonDown is true only on the press frame.
        if(iTouchStateFlag == 2 || Input.GetMouseButtonUp(0))
            iTouchStateFlag = 0;

}
public IEnumerator StartGame()
{
    GetComponent<Animation>().Play("StartAnimation");
    StartedGame = true;
    CrystalObject.GetComponent<CrystalSpawn>().StartMoving();
    MapObject.GetComponent<WorldSpawn>().StartMoving();
    ObstacleObject.GetComponent<MapGeneration>().StartMoving();
    // Input stays locked until the start animation has finished.
    yield return new WaitForSeconds(GetComponent<Animation>()["StartAnimation"].length);
    AbleToMove = true;
    
    // On the first run the game pauses for the tutorial; otherwise the head-start offer appears
    // and movement stays locked until it closes after 7 seconds or HeadStart is chosen.
    if(FirstTimePlaying)
    Tutorial();
    else
    {
        StartCoroutine(ShowHeadStart());
        AbleToMove = false;
    }

    InGameObject.SetActive(true);    
    Destroy(BeginScene.gameObject);

}
public void OnTriggerEnter( Collider other )
{
    if(other.gameObject.tag == "Obstacle")
    {
        // Without a shield the hit ends the run: the spawners stop, input locks and the results
        // panel shows the score and the best.
        if(!ShieldActive)
        {
        CrystalObject.GetComponent<CrystalSpawn>().Stop();
        MapObject.GetComponent<WorldSpawn>().Stop();
        ObstacleObject.GetComponent<MapGeneration>().Stop();
        AbleToMove = false;
        GameOver = true;
        GameOverObject.SetActive(true);
        CurrentScore.text = Score.ToString("f1") + "m";

            // A new best is saved to PlayerPrefs straight away.
            if(Score > HighScore)
            {
            HighScore = Score;
            HighScoreText.text = Score.ToString("f1") + "m";
            PlayerPrefs.SetFloat("HighScore", HighScore);
            NewBestDistance.SetActive(true);
            }
            else HighScoreText.text = HighScore.ToString("f1") + "m";
        }
        else
        {
        // With a shield, the hit is absorbed and the shield is used up.
        ShieldTexture.SetActive(false);
        ShieldActive = false;
        }
    }
}
public IEnumerator ShowHeadStart()
{
    HeadStartObject.SetActive(true);
    yield return new WaitForSeconds(7);
    HeadStartObject.SetActive(false);
    AbleToMove = true;
}
/// <summary>
/// Type 1 pays 15 crystals, saves the new total and runs the CollectCrystals head start; any other
/// type asks ADS for the head-start ad. Both do nothing while a power-up is active, and with fewer
/// than 15 crystals type 1 does nothing and movement stays locked.
/// </summary>
public void HeadStart(int Type)
{
    if(Type == 1)
    {
    if(!gameObject.GetComponent<CollectCrystals>().PowerUpActive && gameObject.GetComponent<CollectCrystals>().CrystalAmount >= 15)
    {
        Debug.Log("Payed by crystals");
        AbleToMove = true;
        HeadStartObject.SetActive(false);
        gameObject.GetComponent<CollectCrystals>().CrystalAmount-=15;
        PlayerPrefs.SetInt("CrystalAmount", gameObject.GetComponent<CollectCrystals>().CrystalAmount);
        StartCoroutine(gameObject.GetComponent<CollectCrystals>().HeadStart());
    }
    }
    else
    {
        if(!gameObject.GetComponent<CollectCrystals>().PowerUpActive)
        {
            Debug.Log("Payed by ad");
            AbleToMove = true;
            gameObject.GetComponent<ADS>().HeadStartAd();
        }
    }

}
public void Tutorial()
{
    // Freezes game time until TutorialOff sets it back to 1 and records that the tutorial was
    // seen.
    Time.timeScale = 0;
    TutorialObject.SetActive(true);
}
public void TutorialOff()
{
    Time.timeScale = 1;
    TutorialObject.SetActive(false);
    PlayerPrefs.SetInt("FirstTimePlaying", 1);
}
public void Restart()
{
    // Reloads the scene at build index 1.
    Application.LoadLevel(1);
}
/// <summary>
/// Each of these three spends one charge, saves the new count at once and starts the matching
/// CollectCrystals coroutine; nothing happens with zero charges or while a power-up is active.
/// </summary>
public void Invisable()
{
    if(InvisableAmount > 0 && !gameObject.GetComponent<CollectCrystals>().PowerUpActive)
    {
        InvisableAmount--;
        PlayerPrefs.SetInt("InvisableAmount", InvisableAmount);
        StartCoroutine(gameObject.GetComponent<CollectCrystals>().Invisable());
    }
}
public void Dynamite()
{
    if(DynamiteTapAmount > 0 && !gameObject.GetComponent<CollectCrystals>().PowerUpActive)
    {
        DynamiteTapAmount--;
        PlayerPrefs.SetInt("DynamiteTapAmount", DynamiteTapAmount);
        StartCoroutine(gameObject.GetComponent<CollectCrystals>().Dynamite());
    }
}
public void Freeze()
{
    if(FreezeTimeAmount > 0 && !gameObject.GetComponent<CollectCrystals>().PowerUpActive)
    {
        FreezeTimeAmount--;
        PlayerPrefs.SetInt("FreezeTimeAmount", FreezeTimeAmount);
        StartCoroutine(gameObject.GetComponent<CollectCrystals>().Freeze());
    }
}
/// <summary>
/// Unlike the others, this ignores PowerUpActive and is limited by ShieldUsed instead.
/// </summary>
public void Shield()
{
    if(ShieldAmount > 0 && !ShieldUsed)
    {
        ShieldUsed = true;
        ShieldActive = true;
        ShieldAmount--;
        PlayerPrefs.SetInt("ShieldAmount", ShieldAmount);
        ShieldTexture.SetActive(true);
        StartCoroutine(gameObject.GetComponent<CollectCrystals>().Shield());

    }
}
/// <summary>
/// Returns the last recognised swipe and clears it, so each swipe is reported only once.
/// </summary>
public SwipeDirection getSwipeDirection()
{
    if(sSwipeDirection != SwipeDirection.Null)
    {
        SwipeDirection temp = sSwipeDirection;
        sSwipeDirection = SwipeDirection.Null;
        return temp;
    }
    else
    return SwipeDirection.Null;
}
/// <summary>
/// Sorts the drag from the press point to the current pointer by slope: steeper than 45° means up
/// or down, shallower means right or left, and each match applies the move at once. For example, dx
/// = 100 and dy = 30 give a slope of 0.3, which means right.
/// </summary>
SwipeDirection swipeDirection()
{
	if(AbleToMove)
	{
        inputX  = fFinalX - fInitialX;
        inputY  = fFinalY - fInitialY;
        // With dx = 0 the slope is plus or minus infinity, which still falls into up or down; dx =
        // dy = 0 is stopped by the distance check below.
        slope   = inputY/inputX;
        
        fDistance = Mathf.Sqrt(Mathf.Pow(fFinalY - fInitialY, 2) + Mathf.Pow(fFinalX - fInitialX, 2));

        // Drags no longer than this return Null, and tracking goes on.
        if(fDistance <= Screen.width / fSensitivity)
            return SwipeDirection.Null;

        if(    inputX >= 0 && inputY > 0 && slope >  1
            || inputX <= 0 && inputY > 0 && slope < -1)
            {
                Debug.Log("up");
                Up();
                return SwipeDirection.Jump;
            }

        if(    inputX > 0 && inputY >= 0 && slope <  1 && slope >= 0
            || inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0)
            {
            Debug.Log("right");
                Right();
                return SwipeDirection.Right;
            }

        if(    inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0
            || inputX < 0 && inputY <= 0 && slope >= 0 && slope <  1)
            {        
            Debug.Log("Left");
                Left();
                return SwipeDirection.Left;
            }
        if(    inputX >= 0 && inputY < 0 && slope < -1
            || inputX <= 0 && inputY < 0 && slope >  1)
            {   
            Debug.Log("down");
                Down();
                return SwipeDirection.Duck;
            }
            // An exact diagonal such as dx = 50, dy = 50 gives a slope of 1, which matches no
            // branch and keeps tracking.
            return SwipeDirection.Null;
    }
    return SwipeDirection.Null;
}

/// <summary>
/// y is kept between 1 and 3, starting from 2.
/// </summary>
public void Up()
{
    if(y < 3) y+=1;
}

public void Down()
{
    if(y > 1)
    y-=1;
}
/// <summary>
/// x is kept between -1 and 1, starting from 0.
/// </summary>
public void Left()
{
    if(x > -1)
    x-=1;
}
public void Right()
{
    if(x < 1)
    x+=1;
}
}
/// <summary>
/// Swipe classification results; Null means no recognised swipe.
/// </summary>
[System.Serializable]
public enum SwipeDirection
{
	Null,
	Duck,
	Jump,
	Right,
	Left
}
