/*
 * Waits one frame, initializes IronSourceHandler, loads scene index 1 asynchronously, then
 * destroys this object.
 */
using System.Collections;
using Code;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return null;
        Code.Lib.Singleton<IronSourceHandler>.Instance.Init();
        yield return SceneManager.LoadSceneAsync( 1);
        Destroy(gameObject);
    }
}
