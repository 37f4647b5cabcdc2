/*
 * Tracks in-app purchase state on macOS and passes results to subscribers through events.
 * Ownership is kept in PlayerPrefs under a hash of the product key: 1 means unlocked and 0 means
 * locked, and UnlockInapp, IsInappBought and DisableInappUnlocking all use that one entry. Product
 * keys map to store ids through PluginManager local parameters, in both directions, via
 * TryGetInapp and TryGetInappKey. The purchaseInProgress and restoreInProgress flags let
 * OnApplicationPause raise FalseBackFromBackgroundEvent when the app is sent to the background
 * mid-operation, and the fail and success handlers clear them again.
 */
using UnityEngine;

public class MacOSStoreKitProvider : MonoBehaviour
{
    /// <summary>
    /// Cleared by Initialize and PurchaseFail, and read by OnApplicationPause.
    /// </summary>
    private bool purchaseInProgress;
    private bool restoreInProgress;

    /// <summary>
    /// Gates InitInapps and RestoreInapps; the shown code only ever assigns false, in Initialize.
    /// </summary>
    private bool isStandaloneOSX;

    #region Actions
    public event AdActionString PurchaseSucesfullEvent;
    public event AdActionString PurchaseFailEvent;

    public event AdAction RestoreInappsSuccessfullEvent;
    public event AdAction RestoreInappsFailEvent;

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction InitInappsSuccessfullEvent;
    public event AdAction InitInappsFailEvent;

    public event AdAction DisableAllTouchesEvent;
    public event AdAction EnableAllTouchesEvent;
    #endregion

    /// <summary>
    /// Unity passes true when the app goes to the background; only then, and only while a purchase
    /// or restore is flagged, subscribers get FalseBackFromBackgroundEvent.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (purchaseInProgress || restoreInProgress)
            {
                OnFalseBackFromBackground();
            }
        }
    }

    /// <summary>
    /// Resets isStandaloneOSX and purchaseInProgress but leaves restoreInProgress as it was; a null
    /// parent leaves the hierarchy unchanged.
    /// </summary>
    public void Initialize(Transform parent)
    {
        isStandaloneOSX = false;

        if (parent != null)
        {
            this.transform.parent = parent;
        }

        purchaseInProgress = false;
    }

    public void Initialize()
    {
        Initialize(null);
    }

    private void OnDisableAllTouches()
    {
        if (DisableAllTouchesEvent != null)
        {
            DisableAllTouchesEvent();
        }
    }

    private void OnEnableAllTouches()
    {
        if (EnableAllTouchesEvent != null)
        {
            EnableAllTouchesEvent();
        }
    }

    private void OnInitInappsSuccessfull()
    {
        if (Logger.DEBUG)
        {
            Logger.Log("MacOSStoreKitProvider.OnInitInappsSuccessfull");
        }
        if (InitInappsSuccessfullEvent != null)
        {
            InitInappsSuccessfullEvent();
        }
    }

    private void OnInitInappsFail()
    {
        if (Logger.DEBUG)
        {
            Logger.Log("MacOSStoreKitProvider.OnInitInappsFail");
        }
        if (InitInappsFailEvent != null)
        {
            InitInappsFailEvent();
        }
    }

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

    protected void OnPurchaseSuccessful(string key)
    {
        if (PurchaseSucesfullEvent != null)
        {
            PurchaseSucesfullEvent(key);
        }
    }

    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null)
        {
            PurchaseFailEvent(key);
        }
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null)
        {
            RestoreInappsSuccessfullEvent();
        }
    }

    protected void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null)
        {
            RestoreInappsFailEvent();
        }
    }

    /// <summary>
    /// Subscribers get the product key when the store id maps back to one, otherwise the raw store
    /// id, so a handler may receive either form.
    /// </summary>
    private void PurchaseFail(string inapp)
    {
        purchaseInProgress = false;

        string key;
        if (TryGetInappKey(inapp, out key))
        {
            OnPurchaseFail(key);
        }
        else
        {
            OnPurchaseFail(inapp);
        }
    }

    private void RestoreFail(string info)
    {
        if (Logger.DEBUG)
        {
            Logger.Log("RestoreFail: " + info);
        }
        restoreInProgress = false;
        OnRestoreInappsFail();
    }

    private void RestoreSuccessfull()
    {
        restoreInProgress = false;
        OnRestoreInappsSuccesssfull();
    }

    /// <summary>
    /// Without isStandaloneOSX this reports init failure at once. Otherwise each key is resolved to
    /// a store id, and the first key that does not resolve ends the method with no event: for keys
    /// ["a","b"] with "b" missing, inapps[0] is filled and the loop returns at i = 1.
    /// </summary>
    public void InitInapps(string[] keys)
    {
        if (!isStandaloneOSX)
        {
            OnInitInappsFail();
            return;
        }

        string[] inapps = new string[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            string inapp;
            if (TryGetInapp(keys[i], out inapp))
            {
                inapps[i] = inapp;
                if (Logger.DEBUG)
                {
                    Logger.Log("MacOSStoreKitProvider.InitInapps[" + i + "]: " + inapps[i]);
                }
            }
            else
            {
                return;
            }
        }
    }

    public void BuyInapp(string key)
    {
        if (Logger.DEBUG)
        {
            Logger.Log("MacOSStoreKitProvider.BuyInapp: " + key);
        }
    }

    /// <summary>
    /// A missing entry defaults to 0, so a key that was never unlocked reads as not bought.
    /// </summary>
    public bool IsInappBought(string key)
    {
        if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Outside standalone the failure goes through RestoreFail, which also clears
    /// restoreInProgress; otherwise the flag is set so a background pause is reported.
    /// </summary>
    public void RestoreInapps()
    {
        if (!isStandaloneOSX)
        {
            RestoreFail("RestoreInapps NOT IMPLEMENTED in EDITOR");
            return;
        }

        restoreInProgress = true;
    }
    #region OS X in-app product URLs
    public void DisplayAppInStore(string appId)
    {
        // Raised before OpenURL, which can send the app to the background.
        OnFalseBackFromBackground();
        Application.OpenURL("https://itunes.apple.com/app/id" + appId);
    }

    /// <summary>
    /// The banner argument is ignored.
    /// </summary>
    public void DisplayAppInStore(string appId, string banner)
    {
        DisplayAppInStore(appId);
    }

    #endregion

    /// <summary>
    /// Unlocks only keys that have a non-empty local parameter. The first unlock writes 1 and
    /// raises purchase success; a later call finds 1 and only logs, so success fires once per key
    /// until DisableInappUnlocking writes 0 again.
    /// </summary>
    public void UnlockInapp(string key)
    {
        if (PluginManager.GetLocalParameter(key) != string.Empty)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("StoreKitProvider Unlock inapp: " + key);
            }
            if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0)
            {
                PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
                OnPurchaseSuccessful(key);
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
                Logger.Log("StoreKitProvider can't Unlock inapp: " + key);
            }
        }
    }

    /// <summary>
    /// Writing 0 makes IsInappBought return false and lets UnlockInapp raise success again.
    /// </summary>
    public void DisableInappUnlocking(string key)
    {
        PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
    }
		
    /// <summary>
    /// A null and an empty parameter both count as missing.
    /// </summary>
    private bool TryGetInapp(string key, out string inapp)
    {
        inapp = PluginManager.GetLocalParameter(key);
        if (inapp == null || inapp.Length < 1)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("Plugin Manager doesn't have inapp with key = '" + key + "' in file with local parameters, please add this tag to local parameters file");
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only null counts as missing here, so an empty key is still accepted.
    /// </summary>
    private bool TryGetInappKey(string inapp, out string key)
    {
        key = PluginManager.GetLocalParameterKey(inapp);
        if (key == null)
        {
            if (Logger.DEBUG)
            {
                Logger.Log("Plugin Manager doesn't have inapp = '" + inapp + "' in file with local parameters, please add this tag to local parameters file");
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns an empty price and an empty symbol whatever the arguments.
    /// </summary>
    public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        priceSymbol = string.Empty;
        return string.Empty;
    }
}
