/*
 * Maps integer states to actions on objects. addRule registers an action for an object in one
 * state, and setDefault registers a fallback. Assigning State runs, for each object registered
 * through addRule, its rule for the new state or, if there is none, its default.
 */
using System;
using System.Collections.Generic;

namespace TelviMex.Cow
{
	public class GroupMediator
	{
		private Dictionary<object, GroupMediatorAction> defaultAction;

		private Dictionary<int, Dictionary<object, GroupMediatorAction>> ruleTable;

		/// <summary>
		/// Lists only objects passed to addRule, in first-registration order, so an object given
		/// only a default is never visited.
		/// </summary>
		private List<object> controlList;

		private int state;

		public int State
		{
			get
			{
				return this.state;
			}
			set
			{
				// Actions run even if the new value equals the old one. For example, with a rule
				// for A in state 1 and a default for A, setting State to 2 runs A's default. An
				// object with neither a rule nor a default is left unchanged.
				this.state = value;
				foreach (object control in this.controlList)
				{
					if (this.ruleTable.ContainsKey(this.state) && this.ruleTable[this.state].ContainsKey(control))
					{
						this.ruleTable[this.state][control](control);
					}
					else if (this.defaultAction.ContainsKey(control))
					{
						this.defaultAction[control](control);
					}
				}
			}
		}

		public GroupMediator()
		{
			this.ruleTable = new Dictionary<int, Dictionary<object, GroupMediatorAction>>();
			this.defaultAction = new Dictionary<object, GroupMediatorAction>();
			this.controlList = new List<object>();
		}

		public void addRule(object obj, int state, GroupMediatorAction action)
		{
			if (!this.ruleTable.ContainsKey(state))
			{
				this.ruleTable[state] = new Dictionary<object, GroupMediatorAction>();
			}
			// A repeat call for the same object and state replaces the earlier action.
			this.ruleTable[state][obj] = action;
			if (!this.controlList.Contains(obj))
			{
				this.controlList.Add(obj);
			}
		}

		public void setDefault(object obj, GroupMediatorAction defaultAction)
		{
			this.defaultAction[obj] = defaultAction;
		}
	}
}
