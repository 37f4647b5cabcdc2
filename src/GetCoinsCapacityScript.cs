/*
 * Shows a coins pack's capacity as a label. Awake writes it at once. Each enable then starts a
 * coroutine that waits for the plugin manager, writes the number again through the size adjuster
 * and disables this component.
 */
using UnityEngine;
using System.Collections;

public class GetCoinsCapacityScript : MonoBehaviour {
	public CoinsPackType coinsPack;

	private bool init;
	private bool isSet;

	private exSpriteFont text;
	private ObjectSizeAdjuster adjust;
	private string amount;

	void Awake() {
		text = this.GetComponent<exSpriteFont>();
		adjust = this.GetComponent<ObjectSizeAdjuster>();
		text.text = CoinsManager.Instance.GetCoinsPackCapacity(coinsPack).ToString("N0");

		isSet = false;
		init = true;
	}

	void OnEnable() {
		if(init)
			SetAmount();
	}

	void SetAmount() {
		if(!isSet) {
			StopCoroutine("SetAmountCor");
			StartCoroutine("SetAmountCor");
		}
	}

	IEnumerator SetAmountCor() {
		while(!PluginsBinding.PluginManagerIsReady)
			yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		amount = CoinsManager.Instance.GetCoinsPackCapacity(coinsPack).ToString("N0");

		adjust.Adjust(text, amount);

		isSet = true;
		// Once isSet is true, later enables skip the coroutine.
		enabled = false;
	}
}
