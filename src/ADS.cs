using UnityEngine;
using UnityEngine.Advertisements;
/// <summary>
/// Shows the head-start ad; once it has been watched, the head start runs.
/// </summary>
[System.Serializable]
public class ADS : MonoBehaviour
{
public void HeadStartAd()
{
    GetComponent<SwipeMovement>().AdShowing = true;
    Advertisement.Show(null, new ShowOptions { resultCallback = HeadStartAdResult });
}
void HeadStartAdResult( ShowResult result )
{
    GetComponent<SwipeMovement>().AdShowing = false;
    if(result == ShowResult.Finished)
    {
        GetComponent<SwipeMovement>().HeadStartObject.SetActive(false);
        StartCoroutine(GetComponent<CollectCrystals>().HeadStart());
    }
}
}
