using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A state of an FSMSystem owned by so. Subclasses override Enter, Execute and Exit and call the
/// base, which logs them with the system's root object name while TraceOn is set.
/// </summary>
public class FSMState<T>
{
	public int stateID;
	public string name;
	public T so;
	public bool TraceOn = false;
	internal FSMSystem<T> fsmSystem;
	internal Dictionary<int, FSMState<T>> transitions = new Dictionary<int, FSMState<T>>();

	public FSMState(int stateID, string name)
	{
		this.stateID = stateID;
		this.name = name;
	}

	public void AddTransition(FSMEvent fsmEvent, FSMState<T> state)
	{
		transitions[fsmEvent.id] = state;
	}

	public virtual void Enter() { Trace("Enter"); }
	public virtual void Execute() { Trace("Execute"); }
	public virtual void Exit() { Trace("Exit"); }

	void Trace(string step)
	{
		if (TraceOn) Debug.Log(string.Format("[{0}] {1} {2}", fsmSystem.RootObjectName, step, name));
	}
}
