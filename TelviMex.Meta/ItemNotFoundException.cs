/*
 * Exception thrown by TaggingModel.RemoveTagging when the namespace or the item is unknown.
 */
using System;

namespace TelviMex.Meta
{
	public class ItemNotFoundException: Exception
	{
		public ItemNotFoundException(String message): base(message) {
		}
	}
}
