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

		/// <summary>Answers whether a record stays in a filtered collection.</summary>
		public delegate bool FilterEntity(object entity);

		/// <summary>Adds the records of another collection at the end.</summary>
		public void Append(EntityCollection other)
		{
			AddRange(other);
		}

		/// <summary>A new collection of the records the filter keeps.</summary>
		public EntityCollection Filter(FilterEntity filter)
		{
			EntityCollection kept = new EntityCollection();
			foreach (object entity in this)
				if (filter(entity))
					kept.Add(entity);
			return kept;
		}
	}
}
