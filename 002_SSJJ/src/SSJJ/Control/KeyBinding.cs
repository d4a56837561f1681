/*
 * Pairs a keyboard key with a command button value, a toggle flag and a state that starts at zero.
 */
using UnityEngine;

namespace SSJJ.Control
{
    public class KeyBinding
    {
        public KeyCode KeyCode;
        public int Button;
        public bool Toggle;
        public int State;
        public KeyBinding(KeyCode k, int b, bool t)
        {
            KeyCode = k;
            Button = b;
            Toggle = t;
            State = 0;
        }
    }
}
