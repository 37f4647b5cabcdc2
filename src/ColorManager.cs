/*
 * Holds a palette of circle colors and two indices into it: one that steps through the palette in
 * order and one chosen at random. GetActuallyColor picks between them by the randomColors flag.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour {
	public bool randomColors;
	public int currentIndex;
	public int randomIndex;
	public Color[] circlesColors;
	private static ColorManager instance;
    
	public static ColorManager Instance{
        get{
            if(instance == null){
                instance = FindObjectOfType(typeof(ColorManager)) as ColorManager;
            }
            return instance;
        }
    }

	/// <summary>
	/// Switchs the color.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SwitchColor(int index){
		currentIndex = index;
	}

	/// <summary>
	/// Switchs the color.
	/// </summary>
	public void SwitchColor(){
		// Wraps to the start, so with 4 colors index 3 becomes 0.
		currentIndex = currentIndex + 1 < circlesColors.Length ? currentIndex + 1 : currentIndex + 1 - circlesColors.Length;
        int previousIndex = randomIndex;
        // Rerolls until the index differs from the previous one, unless the palette has only one
        // color.
        do{
            randomIndex = Random.Range(0, circlesColors.Length);
        }while(randomIndex == previousIndex && circlesColors.Length > 1);
	}

	/// <summary>
	/// Gets the actually color.
	/// </summary>
	/// <returns>The actually color.</returns>
	public Color GetActuallyColor(){
		Color col;
		if(randomColors){
			// The player's color is used when not playing or while Score divided by
			// changeColorFactor is below 1.
			if(!GameManager.Instance.isPlaying || GameManager.Instance.Score / CircleManager.Instance.changeColorFactor < 1){
				col = PlayerManager.Instance.GetPlayerColor();
			}else{
				col = circlesColors[randomIndex];
			}
		}else{
			col = circlesColors[currentIndex];
		}
		return col;
	}
}
