using System;
using System.ComponentModel;
using System.Threading;

namespace DetectorControlPanel.Model
{
	/// <summary>
	/// Observable value holder. The base type keeps no value and notifies on every Set.
	/// </summary>
	internal class Property<T>
	{
		/// <summary>
		/// The index tells which input or sensor the value belongs to; -1 means none.
		/// </summary>
		public Property(int index = -1)
		{
           m_index = index;
			// Can be null if the property is accessed from the non-GUI thread, so event callback will be called from the same thread that changes the value
			 m_asyncOperation = AsyncOperationManager.CreateOperation(null);
			 m_changeReporter = ChangeReporter;
		}
		
		public event EventHandler<PropertyChangedEventArgs<T>> ValueChanged;

      public int Index
      {
         get { return m_index; }
      }

		public void Set(T newValue)
		{
			// ShouldNotify may store the value, so storing happens even when notification is
			// suppressed.
			if (!ShouldNotify(newValue))
			{
				return;
			}
			
				var args = new PropertyChangedEventArgs<T>(newValue);

				if (null != m_asyncOperation)
				{
					// Posting through the captured context means handlers may run later, on the
					// creating thread, after Set has returned.
					m_asyncOperation.Post(m_changeReporter, args);
				}
				else
				{
					m_changeReporter(args);
				}
			
		}

		protected virtual bool ShouldNotify(T newValue)
		{
			return true;
		}

		
		private void ChangeReporter(object arg)
		{
			OnValueChanged((PropertyChangedEventArgs<T>) arg);
		}

		private void OnValueChanged(PropertyChangedEventArgs<T> e)
		{
			var handler = ValueChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

      private readonly int m_index;
		private readonly AsyncOperation m_asyncOperation;
		private readonly SendOrPostCallback m_changeReporter;
		
	}
}
