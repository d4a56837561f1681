/*
 * Tracks acknowledgements for a set of named packets. StartSequence marks each name pending, and
 * EventManager events named "NetPacketAck_" plus a command mark that command acknowledged. The
 * instance is created on first access and subscribes to EventManager in its constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Manager
{
    public class SequencePacket
    {
        public string Name;
        public ArrayList Args;
        public SequencePacket(string name, ArrayList args = null)
        {
            Name = name;
            Args = args;
        }
    }

    public class SequencePacketManager
    {
        public static SequencePacketManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new SequencePacketManager();

                return instance;
            }
        }

        private static SequencePacketManager instance = null;

        private Hashtable signals = new Hashtable();

        private SequencePacketManager()
        {
            EventManager.Instance.Event += eventHandler;
        }

        ~SequencePacketManager()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void eventHandler(string name, object args)
        {
            if (name.StartsWith("NetPacketAck_"))
            {
                // 13 is the length of the "NetPacketAck_" prefix; an ack for a name outside the
                // sequence still adds a true entry.
                string cmd = name.Substring(13);
                signals[cmd] = true;
                checkComplete();
            }
        }

        /// <summary>
        /// True only when every value is true; an empty table also gives true.
        /// </summary>
        private bool checkComplete()
        {
            foreach (object key in signals.Keys)
                if (!(bool)signals[key])
                    return false;
            return true;
        }

        public void StartSequence(string[] names)
        {

        }

        public void StartSequence(IList<SequencePacket> packets)
        {
            // Clears earlier state, so acks left from a previous sequence are dropped.
            signals.Clear();
            foreach (SequencePacket packet in packets)
                signals[packet.Name] = false;
        }
    }
}
