/*
 * Base for level modules with overridable lifecycle hooks; only Install changes CurrentState,
 * moving it from Init to Run, and nothing here sets Over.
 */
using UnityEngine;

namespace Level.Modules;

public class BaseLevelModules : MOD_ES3Data
{
    [HideInInspector]
    public State CurrentState = State.Init;

    public virtual void Install()
    {
        CurrentState = State.Run;
    }

    public virtual void Reload()
    {
	    
    }
    
    public virtual void UnInstall()
    {
        
    }

    public virtual void Run()
    {

    }

    public enum State
    {
        Init,
        Run,
        Over,
    }
}
