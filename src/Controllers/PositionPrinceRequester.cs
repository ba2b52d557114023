/*
 * Represents a request for the prince to fly to a fixed position rather than to an object. It
 * never matches any object controller. On arrival it sets PrinceArrived and runs an optional
 * callback.
 */
using System;
using Controllers;
using Lazy;

namespace Controllers
{
    public class PositionPrinceRequester : IPrinceRequester
    {
        private Models.Position position;
        private Action onPrinceArrivedCallback;

        public PositionPrinceRequester(Models.Position position, Action onPrinceArrivedCallback)
        {
            this.position = position;
            this.onPrinceArrivedCallback = onPrinceArrivedCallback;
			
			PrinceArrived = false;
        }
		
		public bool PrinceArrived {
			get; private set;
		}
        
        public void OnPrinceArrived()
        {
			PrinceArrived = true;
			
            // A null callback is skipped; PrinceArrived is still set to true before this check.
            if(onPrinceArrivedCallback != null) {
                onPrinceArrivedCallback();			
			}
        }
        
        public bool BelondsToObject(IAbstractObjectController objectController)
        {
            return false;
        }

        public Models.Position ArrivePosition {
            get{ return position; }
        }
    }
}
