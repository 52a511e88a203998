// Stand-in for the AIHelp customer service SDK: no service here; it remembers its settings, logs the requests and,
// like the SDK, calls OnAIHelpInitialized on the registered object once initialized.
using System.Collections.Generic;
using UnityEngine;

public class AIhelpService
{
    public static AIhelpService Instance { get; } = new AIhelpService();

    string callbackObject, language;

    public void Initialize(string appKey, string domain, string appId)
    {
        Debug.Log($"AIhelpService: initialize {appId}@{domain}");
        var go = callbackObject == null ? null : GameObject.Find(callbackObject);
        if (go == null) return;
        foreach (var b in go.GetComponents<MonoBehaviour>())
            b.GetType().GetMethod("OnAIHelpInitialized", new[] { typeof(string) })?.Invoke(b, new object[] { "" });
    }

    public void RegisterInitializationCallback(string gameObjectName) => callbackObject = gameObjectName;

    public void SetSDKLanguage(string lang) => language = lang;

    public void ShowElva(string userName, string userId, string serverId, string showConversationFlag, Dictionary<string, object> config) =>
        Debug.Log($"AIhelpService: customer service for {userName} ({userId}), language {language}, conversation {showConversationFlag}");
}
