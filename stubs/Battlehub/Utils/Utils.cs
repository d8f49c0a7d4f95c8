// Stand-in for Battlehub's utilities (Battlehub.Reflection, Battlehub.Utils.Strong, Battlehub.Localization): reflection helpers and the editor's string table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

namespace Battlehub
{
    public static class Reflection
    {
        /// <summary>The fields Unity would serialize: public ones and [SerializeField] ones, not [NonSerialized].</summary>
        public static FieldInfo[] GetSerializableFields(Type type, bool includeReadonly = false)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && (includeReadonly || !f.IsInitOnly)) fields.Add(f);
                }
            }
            fields.Reverse();
            return fields.ToArray();
        }

        public static object GetDefault(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>The public properties that can be both read and written.</summary>
        public static PropertyInfo[] GetSerializableProperties(Type type, bool includeReadonly = false)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && (includeReadonly || p.CanWrite) && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(UnityEngine.Object) && p.DeclaringType != typeof(Component)).ToArray();
        }
    }

    public interface ILocalization
    {
        string GetString(string id, string defaultString = null);
    }

    /// <summary>The editor's string table, keyed by id.</summary>
    public class Localization : MonoBehaviour, ILocalization
    {
        protected Dictionary<string, string> m_idToString = new Dictionary<string, string>();

        public virtual void Awake() { LoadResources(); }
        public virtual void OnDestroy() { }

        /// <summary>
        /// LoadResources loads nothing in this stub, so the table stays empty. GetString(id) gives
        /// null for every id, and GetString(id, defaultString) gives defaultString. Battlehub's
        /// Localization fills the table with the strings of the current locale.
        /// </summary>
        protected virtual void LoadResources() { }

        protected virtual void OnLocaleChanged(string oldLocale, string newLocale)
        {
            m_idToString.Clear();
            LoadResources();
        }

        public virtual string GetString(string id)
        {
            return id != null && m_idToString.TryGetValue(id, out string s) ? s : null;
        }

        public string GetString(string id, string defaultString)
        {
            string s = GetString(id);
            return string.IsNullOrEmpty(s) ? defaultString : s;
        }
    }
}

namespace Battlehub.Utils
{
    public static class Strong
    {
        /// <summary>The member an expression such as x => x.Value reads.</summary>
        public static MemberInfo MemberInfo<T>(Expression<Func<T, object>> expression)
        {
            Expression body = expression.Body is UnaryExpression u ? u.Operand : expression.Body;
            return ((MemberExpression)body).Member;
        }
    }
}
