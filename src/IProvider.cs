using UnityEngine;
/// <summary>
/// Common contract for providers that can be switched on and off through IsProviderEnable.
/// </summary>
public interface IProvider
{   
    //called when shit should be happening
    void Initialize(Transform parent, string[] ids);
    //informs that provider should be enabled / disabled. Knowing it can be optimised    
    bool IsProviderEnable { get; set;}

    /// <summary>
    /// The enable flag has both a getter and a setter, so other code can turn the provider off at
    /// run time.
    /// </summary>
    event AdAction FalseBackFromBackgroundEvent;
  
  }
  
  /// <summary>
  /// Values start at 1, so a default or zero value is not one of the named types.
  /// </summary>
  public enum PMProviderType
{
    utility = 1,
    ad = 2,
    mix = 3,
}

/// <summary>
/// Values start at 1, so the numeric order runs from on_start up to never.
/// </summary>
public enum PMProviderPriority
{
	on_start = 1,
	on_idle = 2,
	on_demand = 3,
	never = 4
}
