using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One note of a rhythm. tact is 1-based within the rhythm's bars, and button is 1-based. done
/// stops the note from spawning more than once during its sixteenth.
/// </summary>
[System.Serializable]
public class Note
{
	public int tact;
	public int sixteenth;
	public int button;
	public bool done;
}
/// <summary>
/// A looping pattern of notes over tacts bars, granting effectPerNote of effect for each note.
/// </summary>
public class Rythm : MonoBehaviour
{
	public int tacts;

	public rythmEffect effect;
	public float effectPerNote;

	public List<Note> notes;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
