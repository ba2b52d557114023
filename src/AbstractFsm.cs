using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state machine that moves from the current state along its transition. It starts in the state made current
/// when added, or else in the first state added.
/// </summary>
public abstract class AbstractFsm : MonoBehaviour, IFsm
{
	private readonly List<IFsmState> states = new List<IFsmState>();
	private readonly List<FsmTransition> transitions = new List<FsmTransition>();

	public IFsmState currentState { get; private set; }

	protected void addState(IFsmState state, bool isCurrent)
	{
		states.Add(state);
		state.fsm = this;
		if (isCurrent)
		{
			enter(state);
		}
	}

	protected void addTransition(FsmTransition transition)
	{
		transitions.Add(transition);
	}

	protected void start()
	{
		if (currentState == null && states.Count > 0)
		{
			enter(states[0]);
		}
	}

	/// <summary>
	/// Takes the given transition, or with none the one leading from the current state.
	/// </summary>
	public void toNextState(FsmTransition transition = null)
	{
		transition = transition ?? transitions.Find(t => t.From == currentState);
		if (transition == null)
		{
			return;
		}
		currentState.onExit();
		enter(transition.To);
	}

	private void enter(IFsmState state)
	{
		currentState = state;
		state.onEnter();
	}
}
