namespace Rallato.Imaging
{
	/// <summary>
	/// Summary description for AspectRatio.
	/// </summary>
	public class AspectRatio
	{

		int m_maxHeight;
		int m_maxWidth;
		int m_newHeight;
		int m_newWidth;
		int m_orgHeight;
		int m_orgWidth;
		float m_maxAspect;
		float m_orgAspect;
		float m_newRatio;
		bool m_centerVertically;

		/// <summary>
		/// Computes a size that fits inside maxWidth x maxHeight while keeping the original
		/// proportions. Note the argument order is height before width.
		/// </summary>
		public AspectRatio(int maxHeight, int maxWidth, int orgHeight, int orgWidth)
		{
			m_maxHeight = maxHeight;
			m_maxWidth = maxWidth;
			m_newHeight = 0;
			m_newWidth = 0;
			m_orgHeight = orgHeight;
			m_orgWidth = orgWidth;
			m_newRatio = 1.0f;
			m_centerVertically = false;

			FindMaxValues();
		}

		void FindMaxValues()
		{
			// If any size is zero or negative, nothing is computed, so NewWidth and NewHeight stay
			// 0 and NewRatio stays 1.
			if(m_maxHeight > 0 && m_orgHeight > 0 && m_maxWidth > 0 && m_orgWidth > 0)
			{
				m_maxAspect = (float)m_maxWidth/(float)m_maxHeight;
				m_orgAspect = (float)m_orgWidth/(float)m_orgHeight;

				// A box wider than the picture limits by height. Example: a 400x300 box with an
				// 800x400 original has box aspect 1.33 against 2.0, so the width case below gives
				// 400x200 and a ratio of 0.5.
				if(m_maxAspect > m_orgAspect)
				{
					//the height should be max height
					m_newHeight = m_maxHeight;
					// The cast truncates, so the width can come out one pixel short of the exact
					// value.
					m_newWidth = (int)(m_maxHeight*m_orgAspect);

					m_newRatio = (float)m_newHeight/(float)m_orgHeight;
					m_centerVertically = false;
				}
				else if(m_maxAspect < m_orgAspect)
				{
					//the width should be max width
					m_newWidth = m_maxWidth;
					m_newHeight = (int)(m_maxWidth/m_orgAspect);

					m_newRatio = (float)m_newHeight/(float)m_orgHeight;
					m_centerVertically = true;
				}
				else
				{
					//aspects are the same no need to maintain aspect ratio.
					m_newHeight = m_maxHeight;
					m_newWidth = m_maxWidth;
					// When the aspects are equal, the new size is the box itself, and the ratio
					// is the scale from the original to the box.
					m_newRatio = (float)m_newHeight/(float)m_orgHeight;
					m_centerVertically = true;
				}
			}
		}

		public float NewRatio
		{
			get{return m_newRatio;}
		}
		public bool CenterVertically
		{
			get{return m_centerVertically;}
		}
		public int NewHeight
		{
			get{return m_newHeight;}
		}
		public int NewWidth
		{
			get{return m_newWidth;}
		}
	}
}
