/*
 * Immutable event data that carries the value passed to Property<T>.Set to ValueChanged handlers.
 */
using System;

namespace DetectorControlPanel.Model
{
	internal class PropertyChangedEventArgs<T> : EventArgs
	{
		public PropertyChangedEventArgs(T value)
		{
			m_value = value;
		}

		public T Value
		{
			get { return m_value; }
		}

		private readonly T m_value;
	}
}
