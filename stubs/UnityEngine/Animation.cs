/*
 * Stand-in for Unity's Animator (not Unity's code). A controller holds states, each with an
 * optional clip; a clip's events call the named method on the animator's object at their times.
 * An enabled Animator starts in its controller's first state, a trigger leads to the state that
 * the current state, or else the controller, maps it to, and a clip that ends goes on to the state's next one, if any. Clips
 * carry no curves: `move` stands in for a position curve, in local units per second.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public bool loop;
        public Vector3 move;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimatorState
    {
        public string name, tag, next, stayWhile;
        public AnimationClip clip;
        public int layer;
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
        public AnimationClip[] animationClips => states.Where(s => s.clip != null).Select(s => s.clip).ToArray();
    }

    public struct AnimatorStateInfo
    {
        internal string stateTag;
        public bool IsTag(string tag) => stateTag == tag;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        sealed class Layer { public AnimatorState state; public float time; public bool done; }
        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        bool initialized;
        int version;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            initialized = true;
            // A name the controller lacks gives a new empty state in this stub, unlike Unity,
            // which warns that the state could not be found and leaves the animator in its current
            // state.
            AnimatorState state = runtimeAnimatorController?.states.Find(s => s.name == stateName) ?? new AnimatorState { name = stateName };
            int index = layer < 0 ? state.layer : layer;
            if (layers.TryGetValue(index, out Layer current) && current.state.name == stateName && float.IsNegativeInfinity(normalizedTime)) return;
            float length = state.clip?.length ?? 0;
            layers[index] = new Layer { state = state, time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * length };
            version++;
        }

        /// <summary>
        /// A trigger in this stub switches state at once and is not kept. Unity instead sets a
        /// parameter that a transition consumes when the animator next updates.
        /// </summary>
        public void SetTrigger(string name)
        {
            string state = null;
            if (layers.TryGetValue(0, out Layer l)) l.state.triggers.TryGetValue(name, out state);
            if (state == null) runtimeAnimatorController?.triggers.TryGetValue(name, out state);
            if (state != null) Play(state, -1, 0);
        }

        /// <summary>
        /// This stub accepts any name, while Unity warns when the controller has no such parameter.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
            => layers.TryGetValue(layer, out Layer l) ? new AnimatorStateInfo { stateTag = l.state.tag } : default;

        public string CurrentState(int layer) => layers.TryGetValue(layer, out Layer l) ? l.state.name : null;

        internal void Rebind() { initialized = false; layers.Clear(); }

        internal void Tick(float dt)
        {
            if (!initialized)
            {
                initialized = true;
                if (runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0) Play(runtimeAnimatorController.states[0].name);
            }
            foreach (int index in layers.Keys.ToArray())
            {
                Layer l = layers[index];
                AnimationClip clip = l.state.clip;
                if (clip == null || l.done) continue;
                float from = l.time, to = from + dt;
                l.time = to;
                if (clip.move != Vector3.zero) transform.localPosition += clip.move * dt;
                bool ended = to >= clip.length;
                int seen = version;
                foreach (AnimationEvent e in clip.events.ToArray())
                {
                    if (e.time >= from && (e.time < to || (ended && e.time <= clip.length)))
                    {
                        gameObject.SendMessage(e.functionName);
                        if (version != seen || destroyed) break;
                    }
                }
                if (version != seen || !ended) continue;
                if (clip.loop) l.time -= clip.length;
                else if (l.state.next != null && !(l.state.stayWhile != null && GetBool(l.state.stayWhile))) Play(l.state.next, index, 0);
                else l.done = true;
            }
        }
    }
}
