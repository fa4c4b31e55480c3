/*
 * Runs one state at a time from states registered under string ids, with up to two pending states
 * queued. The setters only record what should happen. Update does the work: it exits the current
 * state, enters the next one (or the default when nothing is queued), then calls Execute. A state
 * stays current while Execute returns true.
 */
using UnityEngine;
using System.Collections.Generic;

//FSM Template
public class FiniteStateMachine
{
    private IState _currentState;
    private IState _nextState1;
    private IState _nextState2;
    private IState _defaultState;

    private bool _currentStateExecute;

    private Dictionary<string, IState> _states = new Dictionary<string, IState>();

    public void AddState(string id, IState state)
    {
        // Dictionary.Add throws if the id is already registered.
        _states.Add(id, state);
    }

    public void SetDefaultState(string id)
    {
        if ( !_states.ContainsKey(id) )
        {
            Debug.Log("존재하지 않은 State ID 입니다. : " + id);
            return;
        }

        _defaultState = _states[id];
    }

    public void SetCurrentState(string id)
    {
        if ( !_states.ContainsKey(id) )
        {
            Debug.Log("존재하지 않은 State ID 입니다. : " + id);
            return;
        }

        _nextState1 = _states[id];

        // Asking for the state that is already current keeps it running without calling Exit and
        // Enter.
        _currentStateExecute = false;

        if ( _currentState == _nextState1 )
        {
            _currentStateExecute = true;
            _nextState1 = null;
        }
    }

    public void SetNextState(string id)
    {
        if (!_states.ContainsKey(id))
        {
            Debug.Log("존재하지 않은 State ID 입니다. : " + id);
            return;
        }

        _nextState2 = _states[id];
    }

    public void Update()
    {
        if (_currentStateExecute == false)
        {
            // 1. 현재 상태가 있으면 빠져 나간다.

            if (_currentState != null)
            {
                _currentState.Exit();
                _currentState = null;
            }

            // 2. 다음 상태에 넘어가야  할 상태가 Null 이면 '기본상태'로 전환된다.

            if (_nextState1 == null)
            {
                _nextState1 = _defaultState;
            }

            // 3. 다음 상태에 넘어가야할 상태가 존재하면,
            // 다음 상태를 '현재 상태'로 변경한다.

            if (_nextState1 != null)
            {
                _currentState = _nextState1;

                // Queued states shift forward: after SetCurrentState("B") and SetNextState("C"),
                // this Update enters B, and once B.Execute returns false the next Update enters C.
                _nextState1 = _nextState2;
                _nextState2 = null;

                _currentState.Enter();
            }

        }

        // 4. 현재 상태가 있으면 실행하고 그 결과를 저장한다.

        if (_currentState != null)
        {
            _currentStateExecute = _currentState.Execute();
        }
    }

}

public class IState
{
	public virtual bool Enter()
	{
		return true;
	}
	
	/// <summary>
	/// Returns false by default, so a state that doesn't override Execute is left on the following
	/// Update.
	/// </summary>
	public virtual bool Execute()
	{
		return false;
	}
	
	public virtual void Exit()
	{
		
	}
}
