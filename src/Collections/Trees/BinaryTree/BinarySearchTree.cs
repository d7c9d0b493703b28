/*
 * Declares two exception types that only pass a message to the base Exception.
 */
using System;

namespace Zaltanix.Collections.Trees.BinaryTree
{
	class DuplicateItemException : Exception
	{
		public DuplicateItemException(String message) : base(message)
		{
		}
	}

	class ItemNotFoundException : Exception
	{
		public ItemNotFoundException(String message) : base(message)
		{
		}
	}
}
