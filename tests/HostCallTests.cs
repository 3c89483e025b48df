/*
 * Unit tests for components that the engine or an animator calls directly. Each test builds bare
 * GameObjects, makes the host's call itself and checks the animator parameters or printed log that
 * result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Parts that their host calls, each run by that call.</summary>
public class HostCallTests : GameTest
{
    /// <summary>
    /// Routes the object's enable and disable events to the base class's init methods, which the
    /// base does not hook up itself.
    /// </summary>
    public class Character : CharacterDragonBones
    {
        private void OnEnable()
        {
            OnEnableInit();
        }

        private void OnDisable()
        {
            OnDisableInit();
        }
    }

    [Fact]
    public void ResetClearsTheBoolParametersOnStateEntry()
    {
        Animator animator = new GameObject("Anim").AddComponent<Animator>();
        animator.SetBool("Defeat", true);
        animator.SetTrigger("Call");

        // The state-entry call clears Bool parameters and leaves the Trigger parameter registered.
        new Reset().OnStateEnter(animator, new AnimatorStateInfo(), 0);

        Assert.False(animator.GetBool("Defeat"));
        Assert.Contains(animator.parameters, p => p.name == "Call" && p.type == AnimatorControllerParameterType.Trigger);
    }

    [Fact]
    public void HintCloudPlaysItsShareOfTheChildren()
    {
        HintCloudController cloud = new GameObject("Cloud").AddComponent<HintCloudController>();
        Animator[] children = Enumerable.Range(0, 8).Select(i =>
        {
            GameObject child = new GameObject("Child" + i);
            child.transform.parent = cloud.transform;
            return child.AddComponent<Animator>();
        }).ToArray();

        // With eight children, Init(3, 10) sets Play on exactly two of them, and child 2 is left
        // untouched.
        cloud.Init(3, 10);

        Assert.Equal(2, children.Count(a => a.parameters.Any(p => p.name == "Play")));
        Assert.Empty(children[2].parameters);
    }

    [Fact]
    public void CharacterBuildsItsArmatureOnceAndStopsItOnDisable()
    {
        GameObject go = new GameObject("Hero");
        go.AddComponent<Character>();
        // Adding the component enables it, and the deactivate and reactivate pair adds a disable
        // and a second enable. The armature is still built only once.
        go.SetActive(false);
        go.SetActive(true);
        string output = Play();

        Assert.Single(output.Split('\n'), l => l.StartsWith("[DragonBones] build armature"));
        Assert.Single(output.Split('\n'), l => l.StartsWith("[DragonBones] stop"));
    }

    [Fact]
    public void TestScriptDrawsItsPathOnTheGizmoCall()
    {
        GameObject go = new GameObject("Path");
        TestScript script = go.AddComponent<TestScript>();
        Transform a = new GameObject("A").transform;
        Transform b = new GameObject("B").transform;
        b.position = new Vector3(2, 1, 0);
        // The private path field is set through reflection.
        typeof(TestScript).GetField("_path", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(script, new[] { a, b });

        // SendMessage makes the gizmo call the way the editor would.
        go.SendMessage("OnDrawGizmos");

        Assert.Contains("[iTween] path (0, 0, 0) -> (2, 1, 0)", Play());
    }
}
