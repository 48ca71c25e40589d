using UnityEngine;
using System.Collections;
/// <summary>
/// Counts and saves the crystals the player touches, and runs the power-ups that SwipeMovement
/// pays for: each lasts PowerUpTime, then undoes its effect.
/// </summary>
[System.Serializable]
public class CollectCrystals : MonoBehaviour
{
public int CrystalAmount;
public bool PowerUpActive;
public float PowerUpTime;
public float HeadStartSpeed;
public GameObject DynamiteObject;

public void Start ()
{
    CrystalAmount = PlayerPrefs.GetInt("CrystalAmount", 0);
}
public void OnTriggerEnter( Collider other )
{
    if(other.gameObject.tag == "Crystal")
    {
        CrystalAmount++;
        PlayerPrefs.SetInt("CrystalAmount", CrystalAmount);
        Destroy(other.gameObject);
    }
}
public IEnumerator HeadStart()
{
    // The player rushes ahead unharmed, then the speed he had is set back.
    PowerUpActive = true;
    float OldTimeScale = Time.timeScale;
    Time.timeScale = OldTimeScale * HeadStartSpeed;
    GetComponent<Collider>().enabled = false;
    yield return new WaitForSeconds(PowerUpTime);
    Time.timeScale = OldTimeScale;
    GetComponent<Collider>().enabled = true;
    PowerUpActive = false;
}
public IEnumerator Invisable()
{
    PowerUpActive = true;
    GetComponent<Collider>().enabled = false;
    yield return new WaitForSeconds(PowerUpTime);
    GetComponent<Collider>().enabled = true;
    PowerUpActive = false;
}
public IEnumerator Dynamite()
{
    // The dynamite object is tagged Destroy_Obstacle, so DestroyObstacle removes what it meets.
    PowerUpActive = true;
    DynamiteObject.SetActive(true);
    yield return new WaitForSeconds(PowerUpTime);
    DynamiteObject.SetActive(false);
    PowerUpActive = false;
}
public IEnumerator Freeze()
{
    PowerUpActive = true;
    float OldTimeScale = Time.timeScale;
    Time.timeScale = OldTimeScale / 2;
    yield return new WaitForSeconds(PowerUpTime);
    Time.timeScale = OldTimeScale;
    PowerUpActive = false;
}
public IEnumerator Shield()
{
    // A hit may already have taken the shield down; otherwise it runs out here.
    yield return new WaitForSeconds(PowerUpTime);
    if(GetComponent<SwipeMovement>().ShieldActive)
    {
        GetComponent<SwipeMovement>().ShieldActive = false;
        GetComponent<SwipeMovement>().ShieldTexture.SetActive(false);
    }
}
}
