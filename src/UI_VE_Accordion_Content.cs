/*
 * Content area that owns a list of child components. Fresh and Clear both call Clear on every
 * child and empty the list, but only Clear also returns this object to Pool_Content.
 */
using System.Collections.Generic;
using UnityEngine;

    
    public class UI_VE_Accordion_Content:MonoBehaviour,I_VEComponent
    {
        public List<I_VEComponent> Childs=new List<I_VEComponent>();
        /// <summary>
        /// The cfg argument is never read; Fresh only resets the children.
        /// </summary>
        public void Fresh(object cfg)
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                Childs[i].Clear();
            }
            Childs.Clear();
        }
        public void Clear()
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                Childs[i].Clear();
            }
            Childs.Clear();
            PrefabSingleton<UIVisualElementPool>.Instance.Pool_Content.Recycle(transform);
        }
        public Transform GetEleTrs() {return transform;}
        public void Awake()
        {
       
        }
    }
