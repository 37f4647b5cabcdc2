/*
 * Event dispatcher contract keyed by a string name or an int id, with handlers that take no
 * arguments or one CEvent.
 */
using UnityEngine;

namespace UnionAssets.FLE
{
	/// <summary>
	/// Handler shape for events that carry no data.
	/// </summary>
	public delegate void EventHandlerFunction();
	/// <summary>
	/// Handler shape that receives the dispatched event as a CEvent.
	/// </summary>
	public delegate void DataEventHandlerFunction(CEvent e);
	
	public interface IDispatcher {
		
		
		
		void addEventListener (string eventName, EventHandlerFunction handler);
		void addEventListener (int eventID, EventHandlerFunction handler);
		
		/// <summary>
		/// Each key form accepts either handler shape, which gives four add and four remove
		/// overloads.
		/// </summary>
		void addEventListener (string eventName, DataEventHandlerFunction handler);
		void addEventListener (int eventID, DataEventHandlerFunction handler);
		
		
		void removeEventListener (string eventName, EventHandlerFunction handler);
		void removeEventListener (int eventID, EventHandlerFunction handler);
		
		void removeEventListener (string eventName, DataEventHandlerFunction handler);
		void removeEventListener (int eventID, DataEventHandlerFunction handler);
		
		
		/// <summary>
		/// dispatchEvent and dispatch each have the same four overloads: an int or string key, with
		/// or without an object data argument.
		/// </summary>
		void dispatchEvent(int eventID);
		
		void dispatchEvent(int eventID, object data);
		
		void dispatchEvent(string eventName);
		
		void dispatchEvent(string eventName, object data);
		
		
		void dispatch(int eventID);
		
		void dispatch(int eventID, object data);
		
		void dispatch(string eventName);
		
		void dispatch(string eventName, object data);
		
		/// <summary>
		/// Takes no key or handler, unlike the other members.
		/// </summary>
		void clearEvents();
	}
}
