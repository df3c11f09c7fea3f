/*
 * Holds the player's life and gem counts on one shared instance: the first InitScript to wake, or
 * one waking after that instance was destroyed, becomes Instance, and any other goes to
 * Technical.SingletonCloneCreated.
 */
using UnityEngine;

namespace InitScriptName
{
    public class InitScript : MonoBehaviour
    {
        public static InitScript Instance { get; private set; }

        public int Lives { get; private set; }
        public int Gems { get; private set; }

        private void Awake()
        {
            if (!Instance)
                Instance = this;
            else
                Technical.SingletonCloneCreated(this);
        }

        public void AddLife(int count)
        {
            Lives += count;
        }

        public void AddGems(int count)
        {
            Gems += count;
        }
    }
}
