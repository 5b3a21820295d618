// Stand-in for the engine's MonoBehaviour: a script component that receives lifecycle messages and runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
        internal bool EnabledState; // OnEnable ran and OnDisable has not yet

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A destroyed behaviour counts as inactive.
            if (!this || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!", this);
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Finished = true;
        }
    }
}
