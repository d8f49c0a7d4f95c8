// Stand-in for Rewired (Rewired.Data.UserData, UserDataStore, Rewired.UI.ControlMapper): action data (none without the asset), the saved-bindings store and the rebinding screen.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired.Data
{
    /// <summary>The input manager's actions; they come from its asset, which does not ship, so there are none.</summary>
    public class UserData
    {
        readonly List<InputAction> _actions = new List<InputAction>();
        public InputAction GetActionById(int actionId) => _actions.Find(a => a.id == actionId);
        public InputAction GetAction(string actionName) => _actions.Find(a => a.name == actionName);
        public int[] GetActionIds() => _actions.ConvertAll(a => a.id).ToArray();
        public string[] GetActionNames() => _actions.ConvertAll(a => a.name).ToArray();
    }

    public abstract class UserDataStore : MonoBehaviour
    {
        protected virtual void Awake() => ReInput.userDataStore ??= this;
        protected virtual void OnDestroy() { if (ReInput.userDataStore == this) ReInput.userDataStore = null; }
        /// <summary>Saves the players' maps; the maps live for the session only here, so nothing is written.</summary>
        public virtual void Save() { }
    }

    public class UserDataStore_PlayerPrefs : UserDataStore
    {
        /// <summary>Clears the saved bindings (nothing is saved here).</summary>
        public void ResetData() { }
    }
}

namespace Rewired.UI.ControlMapper
{
    /// <summary>Rewired's rebinding screen; it only tracks whether it is open.</summary>
    public class ControlMapper : MonoBehaviour
    {
        public bool isOpen { get; private set; }
        public void Open() => isOpen = true;
        public void Close(bool save) => isOpen = false;
    }
}
