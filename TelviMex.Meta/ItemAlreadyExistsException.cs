/*
 * Exception type for an item that already exists; it carries only a message.
 */
using System;

namespace TelviMex.Meta
{
	public class ItemAlreadyExistsException: Exception
	{
		public ItemAlreadyExistsException(String message) : base(message) {
		}
	}
}
