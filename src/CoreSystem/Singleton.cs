/*
 * Finds the scene's T component the first time Instance is read and caches it. If none exists, it
 * logs an error and returns null.
 */
using UnityEngine;
namespace CoreSystem
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour{
        protected static T instance;

        public static T Instance{
            get{
                if (instance == null){
                    instance = (T) FindObjectOfType(typeof(T));

                    if (instance == null) {
                        Debug.LogError("An instance of " + typeof(T) +
                            " is needed in the scene, but there is none.");
                    }
                }
                return instance;
            }
        }
    }
}
