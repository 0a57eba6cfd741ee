// Stand-ins for the outside services and plug-ins that the scripts call: Firebase analytics, the ad
// service (GameHelpers.Helper), the TextFx text effects and the iTween tweening plug-in. They print
// what they would send or show.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string ParameterLevel = "level";
        public const string EventSelectContent = "select_content";

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Loop.Print("analytics " + name + " " + parameterName + "=" + parameterValue);
    }
}

namespace GameHelpers
{
    /// <summary>The ad service: one interstitial is loaded on request and shown once.</summary>
    public static class Helper
    {
        static bool loaded;

        public static void RequestInterstitial()
        {
            loaded = true;
            Loop.Print("ad interstitial loaded");
        }

        public static void ShowIntestitial()
        {
            Loop.Print(loaded ? "ad interstitial shown" : "ad no interstitial loaded");
            loaded = false;
        }
    }
}

namespace TextFx
{
    public class TextFxUGUI : Text
    {
        public void SetText(string value) => text = value;
    }
}

/// <summary>Moves an object to "position" (a Transform or a Vector3) over "time" seconds, linearly, from where it is.</summary>
public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = args["position"] is Transform t ? t.position : (Vector3)args["position"];
        tween.time = System.Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, time > 0 ? elapsed / time : 1);
    }
}
