/*
 * Types a list of strings, one character per tick, into the NGUI label that shares this object's
 * name. setData resets state and starts the "timer" coroutine. Each timer run writes the current
 * prefix, waits typingSpeed seconds and starts a new run. A finished string either stops typing
 * and raises StopEvent, or, with autoIncrement set, pauses pauseTime seconds and types the next
 * string, wrapping after the last.
 */
using UnityEngine;
using System.Collections;

public class Typewriter : MonoBehaviour {
	private int _index;
	private bool _autoIncrement;
	private float _pauseTime;
	private float _speed;  // In seconds
	private bool _isTyping;

	private int count;
	private string fullString;
	private string[] list;

	public delegate void EventHandler( GameObject e );
	public event EventHandler StopEvent;

	void Awake () {
		freshSlate();

		_autoIncrement = false;
		_pauseTime = 2f;
		_speed = 0.05f;
	}

	// Public Functions
	public void setData ( string[] stringList ) {
		if ( stringList.Length > 0 ) {
			freshSlate();

			list = stringList;
			fullString = list[0];

			// Started by name because freshSlate stops it with StopCoroutine("timer"), and only
			// coroutines started by name stop that way.
			StartCoroutine( "timer" );

			isTyping = true;
		}
	}

	public void next () {
		count = 0;

		updateIndex();
		StartCoroutine( "timer" );

		isTyping = true;
	}

	// Timers
	IEnumerator timer () {
		// Get substring and increment timer until complete
		string str = fullString.Substring( 0, Mathf.Min( count, fullString.Length ) );
		write( str );

		bool shouldUpdate = false;
		// For "ab" the runs write "", "a" and "ab" as count goes 0, 1, 2, 3. At 3 typing ends
		// unless autoIncrement is set; if it is, the next run rewrites "ab", resets count and
		// loads the next string.
		if ( count < fullString.Length + 1 ) {
			count++;
		} else {
			count = 0;
			shouldUpdate = true;
			updateIndex();
		}

		// Pause for set speed
		yield return new WaitForSeconds( _speed );

		// If the timer is done running, execute next timer
		if ( !autoIncrement && count >= fullString.Length + 1 ) {
			isTyping = false;

			dispatchEvent();
		} else if ( shouldUpdate ) {
			StartCoroutine( "pauseTimer" );
		} else {
			StartCoroutine( "timer" );
		}
	}

	IEnumerator pauseTimer () {
		yield return new WaitForSeconds( _pauseTime );

		StartCoroutine( "timer" );
	}

	public void write ( string type ) {
		UtilityNGUI.setTextForUILabel( gameObject.name, type );
	}

	private void updateIndex () {
		_index++;
		if ( _index >= list.Length ) {
			_index = 0;
		}

		fullString = list[_index]; 
	}

	// Helpers
	private void freshSlate () {
		count = 0;
        _index = 0;

		fullString = string.Empty;

		write( string.Empty );

		StopCoroutine( "timer" );
		StopCoroutine( "pauseTimer" );
	}

	public void dispatchEvent () {
		if ( StopEvent != null ) {
			StopEvent( gameObject );
		}
	}

	// Getters & Setters
	public bool autoIncrement {
		get { return _autoIncrement; }
		set { _autoIncrement = value; }
	}
	
	public float typingSpeed {
		get { return _speed; }
		set { _speed = value; }
	}
	
	public float pauseTime {
		get { return _pauseTime; }
		set { _pauseTime = value; }
	}

	public int index {
		get { return _index; }
		set { _index = value; }
	}
	
	public bool isTyping {
		get { return _isTyping; }
		set { _isTyping = value; }
	}
}
