/*
 * Reload fetches peripheral data through MODHelper and assigns it to Data inside the callback.
 * Data keeps its previous value if the callback never runs.
 */
using System.Threading.Tasks;
using UnityEngine.Events;

namespace MOD
{ 
    public class PeripheralFactory
    {
        public PeripheralData Data;

        public async Task Reload()
        {
            await MODHelper.GetPeripheralData(o => { Data = o; });
        }
    }
}
