using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run of the host for each test, driven by the typed commands a user gives.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();
    readonly Host host;

    protected GameTest() => host = new Host(output);

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) host.Execute(command);
    }

    protected void Click(float x, float y) => Run($"mouse {x} {y}", "down", "frames 1", "up", "frames 1");

    protected static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

    protected static Vector3 At(string name) => Named(name).transform.position;

    protected static T Get<T>(string name) => Named(name).GetComponent<T>();
}
