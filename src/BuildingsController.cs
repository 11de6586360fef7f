/*
 * Holds the list of environments and the current one. Restart makes the first environment current,
 * and IsMountains reads the current one through Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingsController : MonoBehaviour
{
    [Serializable]
    public class Environment
    {
        public enum EnvironmentType
        {
            Town,
            Mountains
        }

        public EnvironmentType environmentType;
    }

    public static BuildingsController Instance;

    public List<Environment> environments;

    public Environment CurrentEnvironment { get; private set; }

    public static bool IsMountains
    {
        // CurrentEnvironment is unset until Restart runs, so this needs Restart to have been
        // called.
        get { return Instance.CurrentEnvironment.environmentType == Environment.EnvironmentType.Mountains; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        // The list must have at least one entry, or indexing it throws.
        CurrentEnvironment = environments[0];
    }
}
