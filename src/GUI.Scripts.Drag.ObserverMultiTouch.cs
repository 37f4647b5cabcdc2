/*
 * Holds the state of one multi-touch gesture and forwards each change to a single delegate.
 * CreateMultiTouch marks it running. BeginMultiTouch calls the delegate once with Start true, and
 * MultiTouch calls it for each later touch change. EndMultiTouch drops the delegate and clears the
 * multiTouch flag on the first TouchCount touches.
 */
using UnityEngine;

public class ObserverMultiTouchPMGUI
{
	public bool 			Running = false;
	
	public bool 			Start;
	
	public int 				ModifiedTouchIdx;
	
	public int 				TouchCount;
	
	public int				MultiTouchId;
	
	public ObserverTouchPMGUI[]		Touches = new ObserverTouchPMGUI[DragObserverPMGUI.MaxTouchCount];
	
	public UnityEngine.Object		UserData;

	/// <summary>
	/// Reads from the shared observer's touch array, not from Touches.
	/// </summary>
	public ObserverTouchPMGUI		ModifiedTouch{get{return Observer.Touches[ModifiedTouchIdx];}}
	
	public DragObserverPMGUI.MultiTouchDelegate			TouchDelegate;
	
	public DragObserverPMGUI					Observer;
	
	public ObserverMultiTouchPMGUI( int multiId )
	{
		MultiTouchId = multiId;
		Observer = DragObserverPMGUI.Instance;
	}
	
	public void BeginMultiTouch( int touchId )
	{
		ModifiedTouchIdx = touchId;
		Start = true;
		if( TouchDelegate != null )
			TouchDelegate( this );
		Start = false;
	}
	
	public void EndMultiTouch()
	{
		TouchDelegate = null;
		Running = false;
		for ( int i=0 ; i< TouchCount ; i++ )
			Touches[i].multiTouch = false;
	}
	
	public void CreateMultiTouch()
	{
		Running=true;
	}
	
	public void MultiTouch( int TouchId )
	{
		ModifiedTouchIdx = TouchId;
		if( TouchDelegate != null )
			TouchDelegate( this );
	}
	
}
