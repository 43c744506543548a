// Stand-in for UnityEngine.Animator, AnimatorStateInfo and AnimationEvent (Unity engine): parameters, timed states, clip events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float length, float normalizedTime, string name) { this.length = length; this.normalizedTime = normalizedTime; this.name = name; }
        public float length { get; }
        public float normalizedTime { get; }
        readonly string name;
        public bool IsName(string name) => this.name == name;
    }

    public class Animator : Behaviour
    {
        class State { public float length; public AnimationEvent[] events; }

        Dictionary<(int, string), State> states = new Dictionary<(int, string), State>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<int, string> current = new Dictionary<int, string>();
        Dictionary<int, float> norm = new Dictionary<int, float>();
        HashSet<int> fresh = new HashSet<int>();

        public float speed { get; set; } = 1f;

        // Host: a state (clip) of this length on a layer, with its animation events; a layer's first state is its default.
        public void AddState(string name, float length, int layer = 0, params AnimationEvent[] events)
        {
            states[(layer, name)] = new State { length = length, events = events };
            if (!current.ContainsKey(layer)) Begin(layer, name, 0f);
        }

        void Begin(int layer, string name, float normalizedTime)
        {
            current[layer] = name;
            norm[layer] = normalizedTime;
            fresh.Add(layer);
        }

        State Current(int layer) => current.TryGetValue(layer, out var n) && states.TryGetValue((layer, n), out var s) ? s : null;
        float Length(int layer) => Current(layer)?.length ?? 1f;

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (layer < 0) layer = states.Keys.Where(k => k.Item2 == stateName).Select(k => k.Item1).DefaultIfEmpty(0).First();
            Begin(layer, stateName, normalizedTime);
        }

        public void SetTrigger(string name)
        {
            foreach (var k in states.Keys.ToList())
                if (k.Item2 == name) { Begin(k.Item1, name, 0f); return; }
        }

        public void SetInteger(string name, int value)
        {
            bool changed = GetInteger(name) != value;
            parameters[name] = value;
            if (!changed) return;
            Begin(0, current.TryGetValue(0, out var n) ? n : "", 0f);
        }

        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(Length(layerIndex), norm.TryGetValue(layerIndex, out var t) ? t : 0f, current.TryGetValue(layerIndex, out var n) ? n : null);

        // One frame: states loop, normalizedTime grows past 1; each event fires every cycle when its time is crossed.
        internal void Advance(float deltaTime)
        {
            foreach (int layer in current.Keys.ToList())
            {
                var state = Current(layer);
                float length = Length(layer);
                float old = norm[layer];
                float now = length > 0f ? old + deltaTime * speed / length : old + 1f;
                norm[layer] = now;
                bool first = fresh.Remove(layer);
                if (state?.events == null) continue;
                foreach (var e in state.events)
                {
                    if (fresh.Contains(layer)) break;
                    double x = length > 0f ? e.time / length : 0.0;
                    long k = first ? (long)Math.Ceiling(old - x) : (long)Math.Floor(old - x) + 1;
                    for (; k <= (long)Math.Floor(now - x); k++)
                    {
                        gameObject.SendMessage(e.functionName);
                        if (destroyed || !enabled || !gameObject.activeInHierarchy) return;
                        if (fresh.Contains(layer)) break;
                    }
                }
            }
        }

        internal override void AfterClone()
        {
            states = new Dictionary<(int, string), State>(states);
            parameters = new Dictionary<string, object>(parameters);
            current = new Dictionary<int, string>(current);
            norm = new Dictionary<int, float>(norm);
            fresh = new HashSet<int>(fresh);
        }
    }
}
