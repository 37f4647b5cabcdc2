/*
 * Shows an amount chosen by type, wrapped in prefix and suffix. Start fills the label at once and
 * then asks for a refresh. Unless isSet is true, a refresh waits in a coroutine for the plugin
 * manager and refills the label. When the object is inactive, where no coroutine can start, it
 * fills the label directly. The VideoAmount and SaveMe cases clear isSet, so those labels refresh
 * on every enable while the others stop after one refresh.
 */
using UnityEngine;
using System.Collections;

public class GetRemoteAmountScript : MonoBehaviour {
	public enum AmountType {
		VideoAmount,
		RateMeAmount,
		FacebookAmount,
		TwitterAmount,
		SaveMe,
		Multiplayer
	};

	public AmountType type;
	public string prefix = string.Empty;
	public string suffix = string.Empty;

	private bool init;
	private bool isSet;

	private exSpriteFont text;
	private ObjectSizeAdjuster adjust;
	private string amount;

	void Awake() {
		text = this.GetComponent<exSpriteFont>();
		adjust = this.GetComponent<ObjectSizeAdjuster>();
	}

	/// <summary>
	/// Fills the label right away; isSet and init are set after, so the first fill never waits for
	/// the plugins, and the refresh fills it again once they are ready.
	/// </summary>
	void Start() {
		SetAmount();
		isSet = false;
		init = true;
		RefreshAmount();
	}

	void OnEnable() {
		if(init)
			RefreshAmount();
	}

	public void RefreshAmount() {
		if(!isSet) {
			// Stopping first keeps only one wait pending when refreshes overlap.
			StopCoroutine("RefreshAmountCor");

			if(gameObject.activeInHierarchy)
				StartCoroutine("RefreshAmountCor");
			else
				SetAmount();
		}
	}

	IEnumerator RefreshAmountCor() {
		while(!PluginsBinding.PluginManagerIsReady)
			yield return new WaitForEndOfFrame();

		// This is set before SetAmount so that the VideoAmount and SaveMe cases can clear it
		// again.
		isSet = true;
		SetAmount();
	}

	void SetAmount() {
		switch(type) {
		case AmountType.VideoAmount:
			amount = prefix + PluginsBinding.VideoVariantAmount.ToString("N0") + suffix;
			isSet = false;
			break;
		case AmountType.RateMeAmount:
			amount = prefix + PluginsBinding.RateMeAmount.ToString("N0")+ suffix;
			break;
		case AmountType.FacebookAmount:
			amount = prefix + PluginsBinding.FacebookAmount.ToString("N0")+ suffix;
			break;
		case AmountType.TwitterAmount:
			amount = prefix + PluginsBinding.TwitterAmount.ToString("N0")+ suffix;
			break;
		case AmountType.SaveMe:
			amount = prefix + SaveMeManager.Instance.Price.ToString("N0")+ suffix;
			isSet = false;
			break;
		case AmountType.Multiplayer:
			amount = prefix + PluginsBinding.MultiplayerAmount.ToString("N0") + suffix;
			break;
		}

		adjust.Adjust(text, amount);
	}
}
