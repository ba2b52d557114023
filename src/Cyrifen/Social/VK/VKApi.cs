/*
 * Global access to the API. instance is created on first read by VKFactory.instance.createApi and
 * reused afterwards.
 */
namespace Cyrifen.Social.VK {
	public class VKApi
	{
		private static IVKApi _instance;

		public VKApi() {
		}
       
        	public static IVKApi instance {
            		get {
                		if (_instance == null) {
                 		   _instance = VKFactory.instance.createApi();
                		}
                	return _instance;
		            }
        	}
	}
}
