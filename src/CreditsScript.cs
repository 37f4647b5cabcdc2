/*
 * Types the credits text out one character at a time, swapping certain characters and revealing
 * matching objects as it goes. Awake caches each sprite font's text and parses the exception
 * pairs, and ShowCredits then runs a coroutine that blanks every font and hides the exception
 * objects. After a short pause it rebuilds each font's text in array order, one character every
 * 0.055 seconds. HideCredits stops that coroutine, leaving the text partly typed.
 */
using UnityEngine;
using System.Collections;

public class CreditsScript : MonoBehaviour
{
  private static CreditsScript instance;
  public exSpriteFont[] credits;
  public string[] exceptions;
  public GameObject[] exceptionsObjects;
  private string[] creditsText;
  private char[,] exceptionsSplited;
  private int exceptionIndex;

  public static CreditsScript Instance {
    get {
      if (instance == null) {
        instance = FindObjectOfType(typeof(CreditsScript)) as CreditsScript;
      }
      return instance;
    }
  }

  void Awake()
  {
    creditsText = new string[credits.Length];

    for (var i = 0; i < credits.Length; i++) {
      creditsText[i] = credits[i].text;
    }

    var splitArray = new string[2]; 
    // Each entry such as "a-b" becomes one row {'a','b'}, and only the first character on each
    // side of the dash is kept.
    exceptionsSplited = new char[exceptions.Length, 2];

    for (var i = 0; i < exceptions.Length; i++) {
      splitArray = exceptions[i].Split(new char[] {'-'});
      exceptionsSplited[i, 0] = splitArray[0][0];
      exceptionsSplited[i, 1] = splitArray[1][0];
    }
  }

  public void ShowCredits()
  {
    StartCoroutine("ShowCreditsCor");
  }

  IEnumerator ShowCreditsCor()
  {
    // Resetting means each showing reveals exception objects from the first one again.
    exceptionIndex = 0;
    
    for (var i = 0; i < credits.Length; i++) {
      credits[i].text = string.Empty;
    }

    for (var i = 0; i < exceptionsObjects.Length; i++) {
      exceptionsObjects[i].SetActive(false);
    }

    yield return new WaitForSeconds(0.1f);
    
    yield return new WaitForSeconds(0.15f);

    for (var i = 0; i < credits.Length; i++) {
      for (var j = 0; j < creditsText[i].Length; j++) {
        credits[i].text += UpdateChar(creditsText[i][j]);
        yield return new WaitForSeconds(0.055f);
      }
    }
  }

  public void HideCredits()
  {
    StopCoroutine("ShowCreditsCor");
  }

  private char UpdateChar(char ch)
  {
    for (var i = 0; i < exceptions.Length; i++) {
      if (ch.Equals(exceptionsSplited[i, 0])) {
        ch = exceptionsSplited[i, 1];
        // Each substituted character reveals the next object in order, so exceptionsObjects
        // follows the order of matches across all credits.
        exceptionsObjects[exceptionIndex++].SetActive(true);
        break;
      }
    }

    return ch;
  }
}
