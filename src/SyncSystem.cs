/*
 * Keeps a table that maps each event name to a sync type code, while OK, RunOnce and TimeElapsed
 * return true for any name without reading it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncSystem
{
	public class SyncData
	{
		public SyncData()
		{
		}

		public string name {get; set;}
		public int type {get; set;}
		public int maxrun {get; set;}
	}

	//list of events (passage,interaction) where we are keeping a sync type(runonce,timed,rundelayed, oktorun)

	Dictionary<string,int> sync = new Dictionary<string,int>();

	public SyncSystem()
	{
	}

	public void AddSync(string name, int type)
	{
		// Dictionary.Add throws if this name was already added.
		sync.Add(name,type);
	}

	public bool OK(string name)
	{
		return true;
	}

	public bool RunOnce(string name)
	{
		return true;
	}

	public bool TimeElapsed(string name)
	{
		return true;
	}

}
