/*
 * Shows an in-app product's price, with the default text written at Awake. On each enable a
 * coroutine waits for the plugin manager and then writes the store price and disables the
 * component. If the price is empty or "0", the default stays and isSet stays false, so a later
 * enable tries again.
 */
using UnityEngine;
using System.Collections;

public class GetProductPriceScript : MonoBehaviour {
	public ProductName product;
	public string defaultPrice = string.Empty;

	private bool init;
	private bool isSet;

	private exSpriteFont text;
	private ObjectSizeAdjuster adjust;
	private string price;

	void Awake() {
		text = this.GetComponent<exSpriteFont>();
		adjust = this.GetComponent<ObjectSizeAdjuster>();
		text.text = defaultPrice;

		isSet = false;
		init = true;
	}

	void OnEnable() {
		if(init)
			SetPrice();
	}

	void SetPrice() {
		if(!isSet) {
			StopCoroutine("SetPriceCor");
			StartCoroutine("SetPriceCor");
		}
	}

	IEnumerator SetPriceCor() {
		while(!PluginsBinding.PluginManagerIsReady)
			yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		price = PluginsBinding.Instance.GetInappPriceWithoutSpecialCharacters(product);

		if(string.IsNullOrEmpty(price) || price == "0") {
			isSet = false;
			adjust.Adjust(text, defaultPrice);
		} else {
			isSet = true;
			adjust.Adjust(text, price);
			enabled = false;
		}
	}
}
