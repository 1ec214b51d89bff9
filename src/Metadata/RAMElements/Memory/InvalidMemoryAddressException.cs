/*
 * An exception that carries only a message, with no extra data.
 */
using System;

namespace RamMachine.Metadata.RAMElements.Memory {
    public class InvalidMemoryAddressException : Exception {
        public InvalidMemoryAddressException(string message) : base(message) { }
    }
}
