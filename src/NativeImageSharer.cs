/*
 * Bridges sharing to an Android Java plugin. Start fetches the plugin's singleton into a static
 * field, and the static share and save methods forward calls to it. All of them do nothing in the
 * editor, and the static methods rely on some instance's Start having run first.
 */
using System;
using UnityEngine;

public class NativeImageSharer : MonoBehaviour
{
    private static AndroidJavaObject mActivityObject { get; set; }
    private static Action onShareFinish;

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (Application.isEditor == false)
        {
            using (var pluginClass = new AndroidJavaClass("NativeSharer"))
            {
                mActivityObject = pluginClass.CallStatic<AndroidJavaObject>("Instance");
            }
        }
    }

    public static void ShareText(string title, string content)
    {
        if (Application.isEditor == false)
        {
            mActivityObject.Call("ShareText", title, content);
        }
    }

    public static void ShareImage(string imageUrl, Texture2D image)
    {
        if (Application.isEditor == false)
        {
            // Only the path reaches the plugin; the texture argument is not passed on.
            mActivityObject.Call("ShareImage", imageUrl);
        }
    }

    public static void SaveImage(string imageUrl)
    {
        if (Application.isEditor == false)
        {
            mActivityObject.Call("CreateDirectoryAndSaveFile", imageUrl);
        }
    }

    public void DebugAndroid(string message)
    {
        Debug.Log("DebugAndroid: " + message);
    }
}
