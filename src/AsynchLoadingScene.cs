/*
 * Starts loading GamePlayScene in the background on start and logs once it finishes.
 */
using UnityEngine;
using System.Collections;

public class AsynchLoadingScene : MonoBehaviour
{
    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAsync("GamePlayScene");
        yield return async;
        Debug.Log("Loading complete");
    }
}
