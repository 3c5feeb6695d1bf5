/*
 * EventArgs subclass carrying one settable message string.
 */
using System;

namespace FenmeTor
{
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Null until set, since the constructor assigns nothing.
        /// </summary>
        public string messageString { get; set; }
        
        public ErrorEventArgs()
            : base()
        {
        }
    }
}
