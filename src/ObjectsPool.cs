/*
 * Pools copies of configured prefabs so they can be reused instead of created during play. At
 * start, each element's prefab is copied count times as inactive children of the pool. The static
 * poolObjects list is kept parallel to elements by index. Push finds the pool by prefab name and
 * activates the first free copy. Pull returns a copy to the pool, first returning any pushed
 * children, and Restart pulls every pushed copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ObjectsPool : MonoBehaviour
{
	[Serializable]
	public class PoolElement
	{
		public Transform obj;
		public int count;
	}

    public List<PoolElement> elements;

    /// <summary>
    /// Index i holds the copies made for elements[i]; InitPoolElement appends in the same order to
    /// keep them aligned.
    /// </summary>
    private static List<List<PoolObject>> poolObjects;

    public static ObjectsPool Instance;

	public class PoolObject
	{
		public Transform obj;
		public bool pushed;
	}
    void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        Instance = this;

        poolObjects = new List<List<PoolObject>>();
        for (var i = 0; i != elements.Count; i++)
        {
            InitPoolElement(elements[i]);
        }
    }
	
	public void Restart()
	{
		foreach (var poolList in poolObjects)
		{
			foreach (var poolObject in poolList)
			{
				if (poolObject.pushed)
				{
					Pull(poolObject.obj);
				}
			}
		}
	}

    void InitPoolElement(PoolElement element)
    {
        poolObjects.Add(new List<PoolObject>());

		// Survival objects get their texture once, for the mode current when the copy is made.
		var isSurvivalObject = element.obj.GetComponent<SurvivalObject>() != null;
		 
        for (var j = 0; j != element.count; j++)
        {
            var newObject = Instantiate(element.obj) as Transform;
            newObject.parent = transform;
            newObject.gameObject.AddComponent<PushedObject>().Pushed = false;
            newObject.gameObject.SetActiveRecursively(false);

			
			if (isSurvivalObject)
			{
				newObject.GetComponent<SurvivalObject>().SetTexture(GameController.Instance.Mode);
			}

            poolObjects[poolObjects.Count - 1].Add(new PoolObject() { obj = newObject });
        }
    }

    public void AddPoolElement(PoolElement element)
    {
        elements.Add(element);
        InitPoolElement(element);
    }

    /// <summary>
    /// Matches by name against the prefab, so callers should pass the prefab itself, because copies
    /// made by Instantiate carry a "(Clone)" suffix.
    /// </summary>
    static int GetObjectIndex(Transform obj)
    {
        for (var i = 0; i != Instance.elements.Count; i++)
        {
            if (Instance.elements[i].obj.name == obj.name) return i;
        }
        return -1; 
    }

    public static Transform Push(Transform obj)
    {
        return Push(obj, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Returns the first free copy, detached and placed at pos and rot. Returns null with a warning
    /// when the name is unknown or every copy is already out.
    /// </summary>
    public static Transform Push(Transform obj, Vector3 pos, Quaternion rot)
    {
        var poolIndex = GetObjectIndex(obj);
        if (poolIndex < 0)
        {
            Debug.LogWarning(String.Format("PUSH. No such object in pool: {0}", obj.gameObject.name));
            return null;
        }

        PoolObject poolObject = null;
        for (var i = 0; i != poolObjects[poolIndex].Count; i++)
        {
            if (!poolObjects[poolIndex][i].pushed)
            {
                poolObject = poolObjects[poolIndex][i];
                break;
            }
        }

        if (poolObject == null)
        {
            Debug.LogWarning(String.Format("PUSH. Not enought pulled objects in pool: {0}", obj.gameObject.name));
            return null;
        }

        poolObject.obj.gameObject.SetActiveRecursively(true);
        poolObject.obj.GetComponent<PushedObject>().Pushed = true;
        poolObject.obj.parent = null;
        poolObject.obj.position = pos;
        poolObject.obj.rotation = rot;
        poolObject.pushed = true;

        return poolObject.obj;
    }

    static PoolObject GetPoolObject(Transform obj)
    {
        foreach (var poolObjectsPool in poolObjects)
        foreach (var poolObject in poolObjectsPool)
        {
            if (poolObject.obj == obj)
            {
                return poolObject;
            }
        }
        return null;
    }

    public static void Pull(Transform obj)
    {
        for (var i = 0; i < obj.childCount; i++)
        {
            var child = obj.GetChild(i);
            // Pull moves the child under the pool, which shifts the next child into index i;
            // decrementing i keeps that child from being skipped.
            if (PushedObject.IsPushedObject(child.gameObject))
            {
				Pull(child);
				i--;
            }
        }

        var poolObject = GetPoolObject(obj);

        if (poolObject == null)
        {
            Debug.LogWarning(String.Format("PULL. No such object in pool: {0}", obj.gameObject.name));
            return;
        }
        // Puts the copy back under the pool at its origin and deactivates it, marking it free for
        // the next Push.
        poolObject.obj.parent = Instance.transform;
        poolObject.obj.localPosition = Vector3.zero;
        poolObject.obj.gameObject.SetActiveRecursively(false);
        poolObject.pushed = false;
    }
}
