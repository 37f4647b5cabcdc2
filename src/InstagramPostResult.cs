using UnityEngine;
/// <summary>
/// RESULT_OK is the first member and has the value 0, so a default InstagramPostResult reads as
/// success.
/// </summary>
public enum InstagramPostResult
	{
		/**
	     * Success.
	     */
		RESULT_OK,
		
		/**
	     * Failed because the application is not installed.
	     */
	    NO_APPLICATION_INSTALLED,
	    
	    /**
	     * Failed because user does not want this app to work.
	     */
	    USER_CANCELLED,
	    
	    /**
	     * Failed due to system's and unity version mismatch.
	     */
	    SYSTEM_VERSION_ERROR,
	    
	    /**
	     * Failed due to internal exception.
	     */
	    INTERNAL_EXCEPTION
	}
