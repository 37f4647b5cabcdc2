/*
 * Swaps a button from its with-coins object to its without-coins object once every coin under a
 * parent is taken, checked only while a circle rotates.
 */
using UnityEngine;

public class CoinsButtonScript : MonoBehaviour {
	public CircleScript whenCircleIsRotating;
	public Transform coinsParentToCheck;
	public GameObject withCoinsObject;
	public GameObject withOutCoinsObject;
	public CoinScript[] coins;
	bool allCoinsAreTaked;

	void Awake(){
		coins = coinsParentToCheck.GetComponentsInChildren<CoinScript>();
	}

	public void ResetButton(){
		withOutCoinsObject.SetActive(false);
		withCoinsObject.SetActive(true);
	}

	void Update(){
		if (whenCircleIsRotating.isRotate) {
			allCoinsAreTaked = true;
			for(int i = 0; i < coins.Length;i++){
				if(!coins[i].isTaked){
					allCoinsAreTaked = false;
					break;
				}
			}
			// An empty coins array leaves this true, so the swap happens on the first rotating
			// frame.
			if(allCoinsAreTaked){
				withCoinsObject.SetActive(false);
				withOutCoinsObject.SetActive(true);
			}
		}
	}
}
