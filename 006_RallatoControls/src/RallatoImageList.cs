using System;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Rallato.Controls
{
	
	/// <summary>
	/// Image list that keeps built-in (system) images first and user images after them;
	/// m_SystemBitmapCount marks the boundary.
	/// </summary>
	public class RallatoImageList : ArrayList
	{
		public RallatoImageList() {}

		#region Properties

		public Size ImageSize
		{
			get{return m_ImageSize;}
			set{m_ImageSize = value;}
		}

		public int SystemImageCount
		{
			get	{return m_SystemBitmapCount;}
		}

		#endregion


		#region Methods 

		//We have to override this because RallatoImageList descends from ArrayList
		//and so I have to keep track of how many coming in as system images
		public new int Add(object value)
		{
			// The single-argument Add always counts the image as a system image; use Add(value,
			// false) for user images, or the boundary moves past them.
			m_SystemBitmapCount++;
			return base.Add(value);
		}
	
		//This is another way to be able to specifically add system images
		public int Add(object value, bool bIsSystemImage)
		{
			if (bIsSystemImage)
				m_SystemBitmapCount++;

			return base.Add(value);
		}

		//Removals have to move the system image boundary too
		public override void Clear()
		{
			base.Clear();
			m_SystemBitmapCount = 0;
		}

		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			if (index < m_SystemBitmapCount)
				m_SystemBitmapCount--;
		}

		public override void RemoveRange(int index, int count)
		{
			base.RemoveRange(index, count);
			m_SystemBitmapCount -= Math.Max(0, Math.Min(count, m_SystemBitmapCount - index));
		}

		#endregion

		//this implementation should make this "strongly typed" as far
		//as other coders that will be using this list
		#region ArrayList methods
		public new Bitmap this[int index]
		{
			get 
			{
				return (Bitmap)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		#endregion


		#region Load Images Methods
		
	/// <summary>
	/// With ImageIds null, resources "Image0", "Image1", ... are read until the first missing name,
	/// so a gap in the numbering ends the load early.
	/// </summary>
	private void Load(ResourceManager ResMgr, 
						string[] ImageIds,
						System.Drawing.Color TransparentColor,
						bool bUseTransparentColor,
						bool bAreSystemImages)
		{
			Bitmap Btmp;
			Object Obj;
			int Index = 0;

			//create bitmaps from resource file
			if (null != ImageIds)
			{
				for (int i = 0; i < ImageIds.Length; ++i)
				{
					// Each resource image is copied into a new Bitmap so MakeTransparent changes
					// the copy, not the object handed out by the ResourceManager.
					Btmp = new Bitmap((Image)(Bitmap)ResMgr.GetObject(ImageIds[i]));
					
					if (bUseTransparentColor) 
						Btmp.MakeTransparent(TransparentColor);

					base.Add(Btmp);
				}
			}
			else
			{
				while (true)
				{
					Obj = ResMgr.GetObject("Image" + Index);

					if (null == Obj)
						break;
					
					Btmp = new Bitmap(Obj as Image);
					if (bUseTransparentColor) 
						Btmp.MakeTransparent(TransparentColor);

					base.Add(Btmp);

					++Index;
				}
			}

			//if we're loading system images, assume that the list didn't
			//contain user images before
			if (bAreSystemImages)
				m_SystemBitmapCount = base.Count;
		}

		//Load methods
		public void	Load(ResourceManager ResMgr, 
			string[] ImageIds)
		{	Load(ResMgr, ImageIds, Color.Transparent, false, true);	}

		public void Load(ResourceManager ResMgr, 
			string[] ImageIds,
			bool AreSystemImages)
		{	Load(ResMgr, ImageIds, Color.Transparent, false, AreSystemImages);	}

		public void Load(ResourceManager ResMgr, 
			string[] ImageIds,
			Color TransparentColor)
		{	Load(ResMgr, ImageIds, TransparentColor, true, true);	}

		public void Load(ResourceManager ResMgr, 
			string[] ImageIds,
			Color TransparentColor,
			bool AreSystemImages)
		{	Load(ResMgr, ImageIds, TransparentColor, true, AreSystemImages);	}

		public void Load(ResourceManager ResMgr)
		{	Load(ResMgr, null, Color.Transparent, false, true);	}

		public void Load(ResourceManager ResMgr,
			bool AreSystemImages)
		{	Load(ResMgr, null, Color.Transparent, false, AreSystemImages);	}

		public void Load(ResourceManager ResMgr,
			Color TransparentColor)
		{	Load(ResMgr, null, TransparentColor, true, true);	}

		public void Load(ResourceManager ResMgr,
			Color TransparentColor,
			bool AreSystemImages)
		{	Load(ResMgr, null, TransparentColor, true, AreSystemImages);	}
		#endregion
	
		/// <summary>
		/// Checks if image at index is a system image
		/// </summary>
		/// <param name="ImageIndex"></param>
		/// <returns></returns>
		public bool IsImageSystem(int ImageIndex)
		{
			// Correctness depends on system images staying ahead of all user images in the list; a
			// negative index also counts as a system image.
			if (ImageIndex >= m_SystemBitmapCount)
				return false;
			
			return true;
		}

		/// <summary>
		/// Funciton to save the user images to a MemoryStream
		/// </summary>
		/// <returns></returns>
		public MemoryStream SaveUserImagesToBinary()
		{
			//if we have no user images, we return
			if (m_SystemBitmapCount == base.Count)
				return null;

			//save just the user images to a memory stream
			ArrayList ALUser = new ArrayList(base.GetRange(m_SystemBitmapCount, (Count - m_SystemBitmapCount)));
			MemoryStream MS = new MemoryStream();
			BinaryFormatter binaryFormater = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			binaryFormater.Serialize(MS, ALUser);

			return MS;
		}

		/// <summary>
		/// Will load the user images that are in a stored MemoryStream from SaveUserImagesToBinary()
		/// </summary>
		/// <param name="memStream"></param>
		public void LoadUserImagesFromBinary(MemoryStream memStream)
		{
			if (null != memStream)
			{
				memStream.Seek(0, System.IO.SeekOrigin.Begin);		//make sure we're at the beginning
				BinaryFormatter binFormatter = new BinaryFormatter();
				// The binder limits deserialization to the types this class writes: ArrayList,
				// Bitmap and object[].
				binFormatter.Binder = new ImageListBinder();
				ArrayList AL = (ArrayList)binFormatter.Deserialize(memStream);

				// Loaded images are appended and m_SystemBitmapCount is not changed, so they count
				// as user images.
				AddRange(AL);
			}
		}



		#region Private Methods

		// Only lets the types written by SaveUserImagesToBinary() be read back.
		private sealed class ImageListBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);
				if (type == typeof(ArrayList) || type == typeof(Bitmap) || type == typeof(object[]))
					return type;

				throw new SerializationException("Unexpected type in image stream: " + typeName);
			}
		}

		#endregion

	
		#region Private Data
		private Size		m_ImageSize;
		private int			m_SystemBitmapCount;

		#endregion

	
	}
}
