/*
 * Twitter client contract that also dispatches events through IDispatcher, covering setup,
 * authentication, user data, posting and logout.
 */
using UnityEngine;
using UnionAssets.FLE;


public interface TwitterManagerInterface :  IDispatcher {
	
	void Init ();
	void Init (string consumer_key, string consumer_secret);
	void AuthenticateUser ();
	void LoadUserData ();
	void Post (string status);
	void Post (string status, Texture2D texture);
	
	/// <summary>
	/// Unlike Post, these overloads return a TwitterPostingTask instead of void.
	/// </summary>
	TwitterPostingTask PostWithAuthCheck (string status);
	TwitterPostingTask PostWithAuthCheck (string status, Texture2D texture);
	
	void LogOut ();
	
	bool IsAuthed {get;}
	bool IsInited {get;}
	
	TwitterUserInfo userInfo {get;}
}
