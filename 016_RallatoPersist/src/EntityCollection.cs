using System;
using System.Collections;

namespace Rallato.Persist
{
	/// <summary>
	/// The records a query returns.
	/// </summary>
	public class EntityCollection : ArrayList
	{
		public EntityCollection()
		{
		}

		public EntityCollection(ICollection items) : base(items)
		{
		}

		public override object Clone()
		{
			return new EntityCollection(this);
		}
	}
}
