using System;

namespace Rallato.Common.Documents {
	/// <summary>
	/// Identifies the entity a document is attached to by its entity type plus that entity's own
	/// key.
	/// </summary>
	public struct DocumentAttachmentKey : IComparable {
		public EAttachmentEntityType Type;
		public int ForiegnKey;

		/// <summary>
		/// Returns 0 only when obj is a DocumentAttachmentKey with the same Type and ForiegnKey.
		/// Anything else, null included, returns 1, so this never returns a negative value.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj is DocumentAttachmentKey && ((DocumentAttachmentKey)obj).Type == this.Type && ((DocumentAttachmentKey)obj).ForiegnKey == this.ForiegnKey) {
				return 0;
			}
			return 1;
		}

		public override bool Equals(Object obj) {
			return this.CompareTo(obj) == 0;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Shifts the type left 32 bits and adds the key, so no two entities share a LongKey. For
		/// example, Provider (2) with ForiegnKey 5 gives 2 * 2^32 + 5.
		/// </summary>
		public long LongKey {
			get {
				long retVal = (int)Type;
				retVal <<= 32;
				retVal += ForiegnKey;
				return retVal;
			}
		}

	}

	public interface IDocumentAttachmentEntity {
		DocumentAttachmentKey AttachmentKey { get; }
		bool IsValid { get; }
		string Name_AttachmentNode { get; }
		string Name_TitleBar { get; }

		string Email_Address { get; }
	}
}
