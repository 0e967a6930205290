using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InappButtonLocker : MonoBehaviour
{
    public int inappIndex;

    static readonly List<InappButtonLocker> lockers = new List<InappButtonLocker>();

    void Awake()
    {
        lockers.Add(this);
    }

    // Locks the buy buttons of productId and of every product already given; string.Empty locks the given ones only.
    public static void lockMyButton(string productId)
    {
        foreach (InappButtonLocker locker in lockers)
        {
            string id = GameConfigs2018.mee.inappIds_All[locker.inappIndex];
            Button button = locker.GetComponent<Button>();
            if (button.interactable && (id == productId || PlayerPrefs.HasKey(id + "given")))
            {
                button.interactable = false;
                Debug.Log("Buy button locked=" + id);
            }
        }
    }
}
