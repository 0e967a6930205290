// The start: it plays Unity's part and no more. It builds the game's scene, steps the first frame, then takes one tap
// a line from standard input, "<object> <method> [arguments]", and steps a frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the game expects: ad ids, a store catalogue, one object holding the manager
/// components, three ad pages and a buy button for each one-time product.
/// </summary>
public static class ExampleScene
{
    /// <summary>
    /// Order matters. An index here is what inappGranted&lt;index&gt;, InappButtonLocker.inappIndex
    /// and CharacterUnlockIDIndex refer to, so removeads is 2 and character is 5.
    /// </summary>
    public static readonly string[] InappIds =
        { "com.example.coins100", "com.example.coins500", "com.example.removeads", "com.example.gems50", "com.example.gems300", "com.example.character" };
    public static readonly string[] OneTimeIds = { "com.example.removeads", "com.example.character" };

    public static void Build()
    {
        Btm_AdmobManager.adMobID = "ca-app-pub-example/page-interstitial";
        Btm_AdmobManager.Admob_Reward_Video_ID = "ca-app-pub-example/rewarded-video";
        // Prices are in micros, (i+1) × 0.99: index 0 costs 990000 (0.99 USD) and index 5 costs
        // 5940000 (5.94 USD).
        for (int i = 0; i < InappIds.Length; i++)
            GoogleIAB.catalogue[InappIds[i]] = ((i + 1) * 990000L, "USD");
        GoogleIAB.catalogue[Btm_IABManager.extraPaymentID] = (2990000L, "USD");

        // The managers share one object, so a SendMessage from GameConfigs2018 reaches
        // CallBAcksVideoInapps. GameConfigs2018 is added first, so its Awake sets mee before the
        // later components wake.
        GameObject ads = new GameObject("AdsManager");
        GameConfigs2018 configs = ads.AddComponent<GameConfigs2018>();
        // These lists are set after Awake has run, but they are in place before Start runs in the
        // Frame.Step below.
        configs.inappIds_All = InappIds;
        configs.inappIds_Buy_OneTimeOnly = OneTimeIds;
        ads.AddComponent<Btm_AdmobManager>();
        ads.AddComponent<Btm_FbManager>();
        ads.AddComponent<Btm_GPGManager>();
        ads.AddComponent<Btm_IABManager>();
        ads.AddComponent<Btm_InApps_IOSManager>();
        ads.AddComponent<CallBAcksVideoInapps>();

        new GameObject("MenuPage").AddComponent<Btm_QuickTools>().thisPageType = AdsPageType.menu;
        new GameObject("InGamePage").AddComponent<Btm_QuickTools>().thisPageType = AdsPageType.ingame;
        new GameObject("LevelCompletePage").AddComponent<Btm_QuickTools>().thisPageType = AdsPageType.lc;

        foreach (string id in OneTimeIds)
        {
            GameObject buy = new GameObject("Buy_" + id);
            buy.AddComponent<Button>();
            buy.AddComponent<InappButtonLocker>().inappIndex = Array.IndexOf(InappIds, id);
        }
        Btm_AdmobManager.AdmobRewardedLoadingObj = new GameObject("VideoLoading");

        // This step runs each component's Start. Work they queue with Frame.Next lands only on the
        // following step.
        Frame.Step();
    }
}

public static class Program
{
    public static void Main()
    {
        ExampleScene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Tap(line);
    }

    public static void Tap(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line with no method name is skipped, with no echo and no frame step.
        if (words.Length < 2)
            return;
        Console.WriteLine("> " + line);

        GameObject target = GameObject.Find(words[0]);
        MethodInfo method = null;
        // The lambda stores what it finds. Method then belongs to the first component, in adding
        // order, that has that name, whether static or instance, public or not. If none has it,
        // component is null.
        MonoBehaviour component = target?.GetComponents<MonoBehaviour>().FirstOrDefault(c =>
            (method = c.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)) != null);
        if (target == null)
            Console.WriteLine("No object " + words[0]);
        else if (component == null)
            Console.WriteLine("No method " + words[1] + " on " + words[0]);
        else if (method.GetParameters().Length != words.Length - 2)
            Console.WriteLine(words[1] + " takes " + method.GetParameters().Length + " argument(s)");
        else
        {
            try
            {
                // Each word is converted to its parameter's type with invariant culture: "5"
                // becomes int 5 and "false" becomes bool false. A word that cannot convert throws
                // and is logged below.
                object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(method.IsStatic ? null : component, args);
                if (method.ReturnType != typeof(void))
                    Console.WriteLine(result);
            }
            catch (Exception e)
            {
                // Invoke wraps what the method throws in a TargetInvocationException, so the inner
                // exception is logged.
                Debug.LogError((e.InnerException ?? e).ToString());
            }
        }
        // Every handled line steps a frame, even after an error message, so loads queued by the
        // tap finish before the next line is read.
        Frame.Step();
    }
}
