// Stand-in for Rewired (Rewired.ControllerMap, ActionElementMap, ElementAssignment): maps of controller elements to actions that hold what is set.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class ActionElementMap
    {
        public int id { get; internal set; }
        public int actionId { get; internal set; }
        public int elementIdentifierId { get; internal set; } = -1;
        public string elementIdentifierName { get; internal set; } = string.Empty;
        public ControllerElementType elementType { get; internal set; }
        public Pole axisContribution { get; internal set; }
        public AxisRange axisRange { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public ControllerMap controllerMap { get; internal set; }
    }

    public class ControllerMap
    {
        readonly List<ActionElementMap> _maps = new List<ActionElementMap>();
        int _nextId;

        public int categoryId { get; protected set; }
        public ControllerType controllerType { get; protected set; }
        public Controller controller { get; protected set; }
        public IEnumerable<ActionElementMap> AllMaps => _maps;

        /// <summary>Replaces the element map with the assignment's id, or adds a new one.</summary>
        public bool ReplaceOrCreateElementMap(ElementAssignment assignment, out ActionElementMap result)
        {
            result = _maps.Find(m => m.id == assignment.elementMapId && assignment.elementMapId != 0);
            if (result == null) { result = new ActionElementMap { id = ++_nextId, controllerMap = this }; _maps.Add(result); }
            result.actionId = assignment.actionId;
            result.elementIdentifierId = assignment.elementIdentifierId;
            // Only keyboard keys get a name here, and other elements keep an empty name, unlike
            // Rewired, which names joystick and mouse elements too.
            result.elementIdentifierName = assignment.keyboardKey != KeyCode.None ? Keyboard.GetKeyName(assignment.keyboardKey) : string.Empty;
            result.elementType = assignment.elementType;
            result.axisContribution = assignment.axisContribution;
            result.axisRange = assignment.axisRange;
            result.keyCode = assignment.keyboardKey;
            // Always true, and the assignment's invert and modifier flags are dropped, unlike
            // Rewired, which can refuse an assignment and keeps both.
            return true;
        }
    }

    public class JoystickMap : ControllerMap
    {
        public IEnumerable<ActionElementMap> AxisMaps => Filter(ControllerElementType.Axis);
        public IEnumerable<ActionElementMap> ButtonMaps => Filter(ControllerElementType.Button);

        IEnumerable<ActionElementMap> Filter(ControllerElementType type)
        {
            foreach (var m in AllMaps) if (m.elementType == type) yield return m;
        }
    }

    public struct ElementAssignment
    {
        public ControllerType controllerType;
        public ElementAssignmentType type;
        public ControllerElementType elementType;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public KeyCode keyboardKey;
        public ModifierKeyFlags modifierKeyFlags;
        public int actionId;
        public Pole axisContribution;
        public bool invert;
        public int elementMapId;

        public ElementAssignment(ControllerType controllerType, ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange,
            KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert, int elementMapId)
        {
            this.controllerType = controllerType; this.elementType = elementType; this.elementIdentifierId = elementIdentifierId;
            this.axisRange = axisRange; this.keyboardKey = keyboardKey; this.modifierKeyFlags = modifierKeyFlags; this.actionId = actionId;
            this.axisContribution = axisContribution; this.invert = invert; this.elementMapId = elementMapId;
            type = controllerType == ControllerType.Keyboard ? ElementAssignmentType.KeyboardKey
                : controllerType == ControllerType.Mouse ? (elementType == ControllerElementType.Axis ? ElementAssignmentType.MouseAxis : ElementAssignmentType.MouseButton)
                : elementType == ControllerElementType.Button ? ElementAssignmentType.JoystickButton
                : axisRange == AxisRange.Full ? ElementAssignmentType.FullAxis : ElementAssignmentType.SplitAxis;
        }
    }
}
