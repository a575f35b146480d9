/*
 * Gives each subclass T one shared instance. Instance returns the cached one, otherwise finds one
 * in the scene or creates it on a hidden game object. Awake keeps the first copy alive across
 * scene loads and destroys the game object of any later duplicate.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject gameObj = new GameObject();
                    gameObj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = gameObj.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }
    
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
