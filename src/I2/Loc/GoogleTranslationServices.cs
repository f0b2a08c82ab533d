/*
 * Lazily creates one hidden MonoBehaviour host object, and defines a serializable callback that
 * sends a named message to a target behaviour.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
    #region Google Translator

    public class CoroutineManager :MonoBehaviour
    {
        #region Variables
        private static CoroutineManager mInstance = null;
        #endregion

        #region Properties

        public static CoroutineManager pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject ("GoogleTranslation");
                    // HideAndDontSave keeps the object out of the hierarchy, out of saved scenes
                    // and from being unloaded with a scene.
                    go.hideFlags |= HideFlags.HideAndDontSave;
                    mInstance = go.AddComponent<CoroutineManager> ();
                }

                return mInstance;
            }
        }

        #endregion
    }

    [Serializable]
    public class EventCallback
    {
        public MonoBehaviour Target;
        public string MethodName = string.Empty;

        /// <summary>
        /// Does nothing outside play mode or when Target is null or destroyed. DontRequireReceiver
        /// means no error is raised when no method named MethodName exists.
        /// </summary>
        public void Execute (UnityEngine.Object Sender = null)             	{if (Target && UnityEngine.Application.isPlaying)	Target.SendMessage (MethodName, Sender, UnityEngine.SendMessageOptions.DontRequireReceiver);}
    }

    #endregion
}
