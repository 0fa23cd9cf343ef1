// Stand-in for the Unity engine: an Animator whose clips each last one second and may end in an event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct AnimatorStateInfo
{
    public float normalizedTime;
}

public class Animator : Behaviour
{
    const float clipLength = 1;
    readonly Dictionary<int, float> playing = new Dictionary<int, float>();
    readonly HashSet<int> bools = new HashSet<int>();
    readonly Dictionary<int, string> events = new Dictionary<int, string>();
    float changed;

    public static int StringToHash(string name) => name.GetHashCode();

    /// <summary>Gives a clip an event: at the clip's end the method is called on this GameObject's components.</summary>
    public void AddEvent(string clip, string methodName) => events[StringToHash(clip)] = methodName;

    public void SetTrigger(int id) => Play(id);

    public void SetBool(int id, bool value)
    {
        if (value && bools.Add(id))
        {
            Play(id);
        }
        else if (!value)
        {
            bools.Remove(id);
            playing.Remove(id);
            changed = Time.time;
        }
    }

    public bool GetBool(int id) => bools.Contains(id);

    /// <summary>normalizedTime is the time since the most recent start or stop, over the clip's length.</summary>
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
        new AnimatorStateInfo { normalizedTime = (Time.time - changed) / clipLength };

    void Play(int id) => playing[id] = changed = Time.time;

    void Update()
    {
        foreach (var clip in playing.Where(c => Time.time - c.Value >= clipLength).ToList())
        {
            playing.Remove(clip.Key);
            if (events.TryGetValue(clip.Key, out string methodName))
                gameObject.SendMessage(methodName);
        }
    }
}
