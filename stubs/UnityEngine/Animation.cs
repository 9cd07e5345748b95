// Stand-in for the Unity engine: Animator and legacy Animation. There are no clips; they record what was asked
// (parameters, the state or clip last played) so code reading it back gets it. A controller loaded from a data file
// (<path>.controller.json) gives the Animator the state graph's transitions the game relies on.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        // {"default": "Run", "transitions": [{"from": "*", "to": "Scare", "when": "Scare", "is": true}, ...]}:
        // the state entered first, and a move to "to" when bool "when" has the value "is" ("from": "*" = any state)
        internal string m_Default;
        internal readonly List<(string from, string to, string when, bool value)> m_Transitions = new List<(string, string, string, bool)>();

        internal static RuntimeAnimatorController FromJson(string json, string name)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var c = new RuntimeAnimatorController { name = name };
            var root = doc.RootElement;
            if (root.TryGetProperty("default", out var d)) c.m_Default = d.GetString();
            if (root.TryGetProperty("transitions", out var ts))
                foreach (var t in ts.EnumerateArray())
                    c.m_Transitions.Add((t.GetProperty("from").GetString(), t.GetProperty("to").GetString(), t.GetProperty("when").GetString(), t.GetProperty("is").GetBoolean()));
            return c;
        }
    }

    public struct AnimatorClipInfo
    {
    }

    public struct AnimatorStateInfo
    {
        internal int m_Short, m_Full;
        internal float m_Time;

        public int nameHash => m_Full;
        public float normalizedTime => m_Time;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return m_Full != 0 && (h == m_Full || h == m_Short);
        }
    }

    public class Animator : Behaviour
    {
        // every state lasts this long (seconds at speed 1): there are no clips to measure
        internal const float StateLength = 1f;

        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        string m_State;
        float m_StateTime, m_Since;
        float m_Speed = 1f;

        RuntimeAnimatorController m_Controller;

        // a controller with a state graph starts at its default state; one without keeps the state played last
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; if (value?.m_Default != null) Play(value.m_Default); }
        }

        public float speed
        {
            get => m_Speed;
            set { Advance(); m_Speed = value; }
        }

        public void SetBool(string name, bool value) => m_Bools[name] = value;
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) => m_Ints[name] = value;
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public void SetTrigger(string name) => m_Bools[name] = true;

        public void Play(string stateName)
        {
            m_State = stateName;
            m_StateTime = 0f;
            m_Since = Time.time;
        }

        // the state's time runs with the simulated clock
        void Advance()
        {
            float now = Time.time;
            m_StateTime += (now - m_Since) * m_Speed;
            m_Since = now;
        }

        // the first declared transition whose bool has its value moves the state (any state: not into itself)
        void Transit()
        {
            if (m_Controller == null) return;
            foreach (var t in m_Controller.m_Transitions)
                if ((t.from == "*" ? t.to != m_State : t.from == m_State) && GetBool(t.when) == t.value)
                {
                    Play(t.to);
                    return;
                }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Transit();
            if (m_State == null) return new AnimatorStateInfo();
            Advance();
            string full = m_State.Contains(".") ? m_State : "Base Layer." + m_State;
            string shortName = full.Substring(full.LastIndexOf('.') + 1);
            return new AnimatorStateInfo { m_Full = StringToHash(full), m_Short = StringToHash(shortName), m_Time = m_StateTime / StateLength };
        }

        // transitions are taken at once (Transit): none is ever under way
        public bool IsInTransition(int layerIndex) => false;

        static uint[] s_Table;

        // CRC-32 of the name, as Unity hashes state and parameter names
        public static int StringToHash(string name)
        {
            if (s_Table == null)
            {
                var t = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[i] = c;
                }
                s_Table = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
                crc = s_Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return (int)~crc;
        }
    }

    public enum WrapMode { Default = 0, Once = 1 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode { get; set; }

        string m_Playing;   // the clip asked for last, or null once stopped


        public bool Play() => Play("");
        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        public void Stop() => m_Playing = null;
    }
}
