/*
 * Holds one lazily created instance of T per type argument, which can be replaced or dropped.
 */
using System;

public static class CSingleton<T> where T : class
{
    private static T _instance;

    static CSingleton()
    {
    }

    public static void Create()
    {
        // Passing true lets a non-public parameterless constructor be used; calling Create again
        // replaces the current instance.
        _instance = (T)Activator.CreateInstance(typeof(T), true);
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                Create();
            }

            return _instance;
        }
    }

    public static void Destroy()
    {
        _instance = null;
    }
}
