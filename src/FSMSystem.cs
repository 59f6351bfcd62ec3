using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The scripts' own state machine. The first state added is the start state, entered on the first
/// Execute (or the first fired event). FireEvent runs Exit, switches and runs Enter at once; an event
/// with no transition from the current state is logged as an error when ErrorOnFailedTransition is
/// set and ignored quietly otherwise.
/// </summary>
public class FSMSystem<T>
{
	public string RootObjectName = string.Empty;
	public bool ErrorOnFailedTransition = true;
	T owner;
	Dictionary<int, FSMEvent> events = new Dictionary<int, FSMEvent>();
	List<FSMState<T>> states = new List<FSMState<T>>();
	FSMState<T> currentState;

	public FSMSystem(T owner)
	{
		this.owner = owner;
	}

	public void AddEvent(FSMEvent fsmEvent)
	{
		events[fsmEvent.id] = fsmEvent;
	}

	public void AddState(FSMState<T> state)
	{
		state.so = owner;
		state.fsmSystem = this;
		states.Add(state);
	}

	void EnterStartState()
	{
		if (currentState == null && states.Count > 0)
		{
			currentState = states[0];
			currentState.Enter();
		}
	}

	public void Execute()
	{
		EnterStartState();
		if (currentState != null) currentState.Execute();
	}

	public void FireEvent(FSMEvent fsmEvent)
	{
		EnterStartState();
		FSMState<T> nextState;
		if (currentState == null || !currentState.transitions.TryGetValue(fsmEvent.id, out nextState))
		{
			if (ErrorOnFailedTransition)
			{
				Debug.LogError(string.Format("{0}: no transition for '{1}' from '{2}'", RootObjectName, fsmEvent.name, currentState == null ? "no state" : currentState.name));
			}
			return;
		}
		currentState.Exit();
		currentState = nextState;
		currentState.Enter();
	}

	public void LogCurrentState()
	{
		Debug.Log(string.Format("{0}: current state {1}", RootObjectName, currentState == null ? "none" : currentState.name));
	}
}
