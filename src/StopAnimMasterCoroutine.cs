/// <summary>
/// ID identifies which coroutine to stop.
/// </summary>
public delegate void StopAnimMasterCoroutine(int ID);
