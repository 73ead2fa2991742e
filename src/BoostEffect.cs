/*
 * Open starts a coroutine that activates each Lines object in turn, waiting a random time between
 * RandomThreshold.x and RandomThreshold.y after each one, and opens the canvas group. Close stops
 * that coroutine if it is still running and closes the group.
 */
using UnityEngine;
using System.Collections;

public class BoostEffect : FootballBehaviour {

    public GameObject[] Lines;
    public Vector2 RandomThreshold;

    private float mCurrentRandomTime;
    private Coroutine mRandomizeRoutine;

    public void Open() {
        mRandomizeRoutine = StartCoroutine(Randomize());
        CanvasGroup.Open();
    }

    public void Close() {
        if (mRandomizeRoutine != null)
        {
            StopCoroutine(mRandomizeRoutine);
            mRandomizeRoutine = null;
        }
        CanvasGroup.Close();
    }

    IEnumerator Randomize() {
        foreach (var line in Lines)
        {
            line.SetActive(true);
            mCurrentRandomTime = UnityEngine.Random.Range(RandomThreshold.x, RandomThreshold.y);
            yield return new WaitForSeconds(mCurrentRandomTime);
        }
    }
}
