/*
 * Provides an in-app store in which bought items exist only as local flags. PlayerPrefs holds an
 * int under a hash of each inapp key: 1 means bought, 0 or missing means not bought.
 * PluginManager's local parameters map inapp keys to store ids and back; UnlockInapp checks the
 * key before it sets the flag. InitInapps and RestoreInapps always report success one frame later.
 * BuyInapp does nothing and GetInappPrice returns empty strings. Events are raised only while
 * someone is subscribed to them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBStoreProvider : MonoBehaviour {

    private FacebookProvider facebook;

    public event AdActionString StoreFailToOpenEvent;
    public event AdActionString StoreIsOpenEvent;
    public event AdActionString StoreWasClosedEvent;

    public event AdActionString PurchaseSucesfullEvent;

    public event AdActionString PurchaseFailEvent;

    public event AdAction RestoreInappsSuccessfullEvent;

    public event AdAction RestoreInappsFailEvent;

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction InitInappsSuccessfullEvent;

    public event AdAction InitInappsFailEvent;

    private void OnInitInappsSuccessfull()
    {
        if (InitInappsSuccessfullEvent != null)
        {
            InitInappsSuccessfullEvent.Invoke();
        }
    }

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent.Invoke();
        }
    }

    protected void OnPurchaseSucesfull(string key)
    {
        if (PurchaseSucesfullEvent != null)
        {
            PurchaseSucesfullEvent.Invoke(key);
        }
    }

    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null)
        {
            PurchaseFailEvent.Invoke(key);
        }
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null)
        {
            RestoreInappsSuccessfullEvent.Invoke();
        }
    }

    /// <summary>
    /// Translates a store id back to its key before setting the flag; an id with no key in local
    /// parameters raises the event with an empty string and sets no flag.
    /// </summary>
    private void PurchaseSuccessfull(string inapp)
    {
        string key;
        if (TryGetInappKey(inapp, out key))
        {
            PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
            OnPurchaseSucesfull(key);
        }
        else
        {
            OnPurchaseSucesfull(string.Empty);
        }
    }

    /// <summary>
    /// An unknown id is reported as an empty key, so listeners cannot tell which item failed.
    /// </summary>
    private void PurchaseFail(string inapp)
    {
        if (Logger.DEBUG)
        {
            Logger.Log("PURCHASE FAIL " + inapp);
        }
        string key;
        if (TryGetInappKey(inapp, out key))
        {
            OnPurchaseFail(key);
        }
        else
        {
            OnPurchaseFail(string.Empty);
        }
        if (Logger.DEBUG)
        {
            Logger.Log("PURCHASE FAIL " + inapp + " " + key);
        }
    }

    public void Initialize(Transform parent, FacebookProvider facebook)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }
        this.facebook = facebook;
    }

    /// <summary>
    /// The keys are ignored; success is raised at the end of the frame, so code that subscribes
    /// right after this call still receives it.
    /// </summary>
    public void InitInapps(string[] keys)
    {
        StartCoroutine(WaitBeforeEndOfInitInapps());
    }

    public void BuyInapp(string key)
    {
    }

    public void UnlockInapp(string key)
    {
        // Only a key that has a non-empty local parameter can be unlocked; any other key is just
        // logged.
        if (PluginManager.GetLocalParameter(key) != string.Empty)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("StoreKitProvider Unlock inapp " + key);
            }
            // The success event fires only on the first unlock; while the flag stays 1, later
            // calls only log.
            if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0)
            {
                PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
                OnPurchaseSucesfull(key);
            }
            else
            {
                if (Logger.DEBUG)
                {
                    Logger.Log("StoreKitProvider inapp " + key + " is already unlocked");
                }
            }
        }
        else
        {
            if (Logger.DEBUG)
            {
                Logger.Log("StoreKitProvider can't Unlock inapp " + key);
            }
        }
    }

    public void DisableInappUnlocking(string key)
    {
        // Setting the flag to 0 makes IsInappBought false and lets a later UnlockInapp raise the
        // success event again.
        PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
    }

    public bool IsInappBought(string key)
    {
        // A key that has never been stored reads as the default 0, so it counts as not bought.
        return PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0;
    }

    public void RestoreInapps()
    {
        StartCoroutine(WaitBeforeRestoreSuccess());
    }

    private bool TryGetInapp(string key, out string inapp)
    {
        inapp = PluginManager.GetLocalParameter(key);
        // A null here means the key is not in the local parameters file.
        if (inapp == null)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
            }
            return false;
        }
        return true;
    }

    private bool TryGetInappKey(string inapp, out string key)
    {
        key = PluginManager.GetLocalParameterKey(inapp);
        if (key == null)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// No prices are available: both the returned price and priceSymbol are always empty.
    /// </summary>
    public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        priceSymbol = string.Empty;
        return string.Empty;
    }

    IEnumerator WaitBeforeEndOfInitInapps()
    {
        // The delay makes the result arrive one frame after the call, not inside it.
        yield return new WaitForEndOfFrame();
        OnInitInappsSuccessfull();
    }

    IEnumerator WaitBeforeRestoreSuccess()
    {
        yield return new WaitForEndOfFrame();
        OnRestoreInappsSuccesssfull();
    }
}
