/*
 * An exception that carries only a message and adds nothing else.
 */
using System;

namespace VisitaVirtual {
	public class ServerErrorException : Exception {
		public ServerErrorException(string message) : base(message) {
		}
	}
}
