using System.ComponentModel;
using System.Runtime.Serialization;

namespace IxnoTro.WindowsPhone.MVVM
{
	[DataContract]
	public class BaseViewModel : INotifyPropertyChanged
	{
		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Public Methods

		/// <summary>
		/// Notify the View that a particular property has changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public void NotifyPropertyChanged(string propertyName)
		{
			// The handler is copied before the null check, so an unsubscribe between the check and
			// the call can't cause a null reference.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
