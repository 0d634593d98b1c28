/*
 * Holds a text label together with a single-character channel as a plain value type.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Management;

namespace LightBridge
{
    public struct Wave
    {
        public String Label;
        public char Channel;
    }
}
