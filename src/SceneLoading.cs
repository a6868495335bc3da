/*
 * Waits _delay seconds, then loads the scene named _level once. It loads directly, or, with
 * _coroutine set, asynchronously while Progress reports how far loading has got.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{
    [SerializeField] private float _delay;
    [SerializeField] private string _level;
    [SerializeField] private bool _coroutine;

    private float _progress;

    public float Progress
    {
        get { return _progress; }
    }

    private float _time;
    private bool _loading;

    void Update()
    {
        _time += Time.deltaTime;

        // The test is strict, so with _delay 2 loading starts on the first frame where total time
        // passes 2; _loading blocks a second start.
        if (_delay - _time < 0 && !_loading)
        {
            _loading = true;

            if (_coroutine)
            {
                StartCoroutine(Loading());
            }
            else
            {
                SceneManager.LoadScene(_level);
            }
        }
    }

    private IEnumerator Loading()
    {
        _progress = 0;
        var operation = SceneManager.LoadSceneAsync(_level);

        operation.allowSceneActivation = false;

        // With activation off, Unity's reported progress stops at 0.9: reaching it means loaded.
        while (operation.progress < 0.9f)
        {
            // Max stops Progress from going backwards; because the loop exits on reaching 0.9,
            // Progress stays below that value.
            _progress = Mathf.Max(operation.progress, _progress);
            yield return new WaitForEndOfFrame();
        }

        operation.allowSceneActivation = true;
    }
}
