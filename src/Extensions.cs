/*
 * Extension helpers: Open and Close switch a CanvasGroup's visibility together with its input
 * handling, ClosestValue picks the array element nearest a value, and GetRandomValue draws an
 * integer that differs from two earlier results.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Extensions
{
    public static void Close(this CanvasGroup canvasGroup)
    {
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public static void Open(this CanvasGroup canvasGroup)
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// The first element always beats the start difference, so an element of the array is
    /// returned; on an empty array 0 is returned.
    /// </summary>
    public static float ClosestValue(this float[] array, float value)
    {
        float closestDiff = float.MaxValue;
        float diff;
        float closest = 0;
        for (int i = 0; i < array.Length; i++)
        {
            var element = array[i];
            diff = value - element;
            // The comparison uses absolute distance, but the signed difference is what gets
            // stored. On a tie the earlier element is kept, e.g. {3,7} with value 5 returns 3.
            if (System.Math.Abs(diff) < System.Math.Abs(closestDiff))
            {
                closestDiff = diff;
                closest = element;
            }
        }

        return closest;
    }
    public static int GetRandomValue(this int value,int oldvalue,int anotherOld, int min, int max)
    {
        int random;
        do
        {
            // Random.Range on ints excludes max, so results lie in min..max-1. That range must
            // hold at least one value other than the two excluded ones for the loop to end.
            random = Random.Range(min,max);
        }
        while (oldvalue == random || random == anotherOld);
        return random;
      
    }

}
