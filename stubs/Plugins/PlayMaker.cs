// Stand-in for the PlayMaker plug-in. An FSM is data: named states with event transitions, variables,
// and for each state the Send Message actions it runs on entry (to a named object or its own, with
// the FSM's GameObject as argument). The host's scenes build the templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HutongGames.PlayMaker;

public class FsmTemplate
{
	/// <summary>The first state is the start state.</summary>
	public readonly List<FsmState> States = new List<FsmState>();
	public FsmVariables Variables = new FsmVariables();

	/// <summary>Adds a state; On and Send then apply to it.</summary>
	public FsmTemplate State(string name) { States.Add(new FsmState { Name = name }); return this; }
	public FsmTemplate On(string fsmEvent, string toState) { States.Last().Transitions[fsmEvent] = toState; return this; }
	/// <summary>A Send Message action on entry; a null target is the FSM's own object.</summary>
	public FsmTemplate Send(string target, string method) { States.Last().Messages.Add(new KeyValuePair<string, string>(target, method)); return this; }
}

public class PlayMakerFSM : MonoBehaviour
{
	public string FsmName = "FSM";
	[SerializeField] FsmTemplate template;
	[SerializeField] FsmVariables variables = new FsmVariables();
	FsmState active;

	public FsmVariables FsmVariables { get { return variables; } }
	public string ActiveStateName { get { Begin(); return active == null ? string.Empty : active.Name; } }

	public void SetFsmTemplate(FsmTemplate fsmTemplate)
	{
		template = fsmTemplate;
		variables = fsmTemplate.Variables.Copy();
		active = null;
	}

	void Start() { Begin(); }

	void Begin()
	{
		if (active == null && template != null && template.States.Count > 0) Enter(template.States[0]);
	}

	/// <summary>An event with no transition from the active state is ignored.</summary>
	public void SendEvent(string fsmEvent)
	{
		string next;
		Begin();
		if (active != null && active.Transitions.TryGetValue(fsmEvent, out next))
			Enter(template.States.First(s => s.Name == next));
	}

	void Enter(FsmState state)
	{
		active = state;
		Debug.Log(string.Format("[fsm] {0} {1}: {2}", name, FsmName, state.Name));
		foreach (var message in state.Messages)
		{
			var target = message.Key == null ? gameObject : GameObject.Find(message.Key);
			if (target != null) target.SendMessage(message.Value, gameObject);
		}
	}
}

public class PlayMakerArrayListProxy : MonoBehaviour
{
	public string referenceName;
	public ArrayList arrayList = new ArrayList();

	public void Add(object value, string type) { arrayList.Add(value); }
}

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		public string Name;
		public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();
		public readonly List<KeyValuePair<string, string>> Messages = new List<KeyValuePair<string, string>>();
	}

	[Serializable] public class NamedVariable { public string Name; }
	[Serializable] public class FsmInt : NamedVariable { public int Value; }
	[Serializable] public class FsmFloat : NamedVariable { public float Value; }
	[Serializable] public class FsmGameObject : NamedVariable { public GameObject Value; }
	[Serializable] public class FsmVector3 : NamedVariable { public Vector3 Value; }

	[Serializable]
	public class FsmVariables
	{
		public FsmInt[] IntVariables = new FsmInt[0];
		public FsmFloat[] FloatVariables = new FsmFloat[0];
		public FsmGameObject[] GameObjectVariables = new FsmGameObject[0];
		public FsmVector3[] Vector3Variables = new FsmVector3[0];

		public FsmInt FindFsmInt(string name) { return IntVariables.FirstOrDefault(v => v.Name == name); }
		public FsmFloat FindFsmFloat(string name) { return FloatVariables.FirstOrDefault(v => v.Name == name); }
		public FsmGameObject FindFsmGameObject(string name) { return GameObjectVariables.FirstOrDefault(v => v.Name == name); }
		public FsmVector3 FindFsmVector3(string name) { return Vector3Variables.FirstOrDefault(v => v.Name == name); }

		internal FsmVariables Copy()
		{
			return new FsmVariables
			{
				IntVariables = IntVariables.Select(v => new FsmInt { Name = v.Name, Value = v.Value }).ToArray(),
				FloatVariables = FloatVariables.Select(v => new FsmFloat { Name = v.Name, Value = v.Value }).ToArray(),
				GameObjectVariables = GameObjectVariables.Select(v => new FsmGameObject { Name = v.Name, Value = v.Value }).ToArray(),
				Vector3Variables = Vector3Variables.Select(v => new FsmVector3 { Name = v.Name, Value = v.Value }).ToArray(),
			};
		}
	}
}
