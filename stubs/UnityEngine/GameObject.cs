// Stand-in for the Unity engine, which is not on these machines: game objects and their components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>Adds the component; on an active object its Awake runs at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                (component as MonoBehaviour)?.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Activating an object wakes the components that have not woken yet.</summary>
        public void SetActive(bool value)
        {
            // Deactivating only clears the flag here; Unity also calls OnDisable on the object's
            // scripts.
            activeSelf = value;
            if (value)
            {
                components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Wake());
            }
        }

        /// <summary>Calls the method, private ones too, on every script of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            // Only a name can be sent here, and only parameterless methods are found; Unity can
            // also pass one argument, and by default logs an error when no script takes the
            // message.
            components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName));
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class AudioSource : Component
    {
        /// <summary>Playing from the start, as a source set to play on awake.</summary>
        public bool isPlaying { get; private set; } = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString()
        {
            return $"({x:F1}, {y:F1}, {z:F1})";
        }
    }
}
