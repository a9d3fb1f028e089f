/*
 * Bridges Unity script to the Android host activity through JNI, as a lazily created singleton.
 * The private constructor resolves the activity class and looks up each Java method ID by name and
 * signature. It keeps a global reference to the activity's static current-instance field and
 * copies ad-size and android.view.Gravity constants into static ints. Each public method then
 * passes a jvalue array, in the Java parameter order, to a cached method ID on that activity.
 * While compileFromEditor is true the constructor skips all lookups and each method returns early
 * or with a fixed fallback value.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using zaltevik;

namespace zaltevik
{
    public class ZaltevikWrapper
    {
        /// <summary>
        /// __Internal binds these declarations to native functions linked statically into the
        /// player executable, not to a separately loaded library.
        /// </summary>
        [DllImport ("__Internal")]
		private static extern void _CreateADBanner();

		[DllImport ("__Internal")]
		private static extern void _ShowADBanner();

		[DllImport ("__Internal")]
		private static extern void _HideADBanner();

		[DllImport ("__Internal")]
		private static extern void _ZaltevikAccount();

		[DllImport ("__Internal")]
		private static extern void _ShareFacebook(string message);

		[DllImport ("__Internal")]
		private static extern void _ShareTwitter(string message);

		[DllImport ("__Internal")]
		private static extern void _SendEmail(string email_body);

		[DllImport ("__Internal")]
		private static extern void _TrackEvent(string eventName, string actionName, string labelName,int customValue);
		
        /// <summary>
        /// Filled from static int fields of the Java Admob class by the constructor; they stay 0
        /// while compileFromEditor is true, because the constructor returns before reading them.
        /// </summary>
        public static int ANDROID_BANNER;
        public static int ANDROID_IAB_BANNER;
        public static int ANDROID_IAB_LEADERBOARD;
        public static int ANDROID_IAB_MRECT;
		
		/// <summary>
		/// Copies of the android.view.Gravity constants, read at construction so callers can pass
		/// them as the gravity argument of createBanner without knowing their numeric values.
		/// </summary>
		public static int ANDROID_AD_BOTTOM;
		public static int ANDROID_AD_TOP;
		public static int ANDROID_AD_LEFT;
		public static int ANDROID_AD_RIGHT;
		public static int ANDROID_AD_CENTER;
		public static int ANDROID_AD_CENTER_HORIZONTAL;
		public static int ANDROID_AD_CENTER_VERTICAL;
		
		// pour test dans unity UI
		public static bool compileFromEditor=true;

		
        /// <summary>
        /// Created on the first getInstance call and kept afterwards; the constructor runs only
        /// once, so compileFromEditor must hold its final value before that first call.
        /// </summary>
        static ZaltevikWrapper instance;

        /// <summary>
        /// Lazy accessor: the first call runs the constructor, later calls return the same object.
        /// </summary>
        public static ZaltevikWrapper getInstance()
        {
            if (instance == null)
            {
                instance = new ZaltevikWrapper();
            }
            return instance;
        }

        /// <summary>
        /// Global reference to the activity object that every call below targets; it stays
        /// IntPtr.Zero in editor mode, where each method returns before using it.
        /// </summary>
        IntPtr mCalnelixUnityPlayerActivityInstance;
        /// <summary>
        /// Method IDs resolved once by name and JNI signature; each ID only works with an argument
        /// array matching that signature's parameter count and order.
        /// </summary>
        IntPtr mPostCreateBannerMethodID;
        IntPtr mPostCreateBannerWithPosMethodID;
        IntPtr mPostShowBannerMethodID;
        IntPtr mPostHideBannerMethodID;
        IntPtr mSocialMethodID;
        IntPtr mShareFacebookMethodID;
        IntPtr mShareTwitterMethodID;
        IntPtr mSendEmailMethodID;
        IntPtr mIsAccountCreatedMethodID;
        IntPtr mPostExitPopUpID;
        IntPtr mTrackEventID;
		IntPtr mSendFeedbackMethodID;
		IntPtr mDisplayZaltevikReferenceListID;
		IntPtr mGetDeviceModelID;
		IntPtr mGetDeviceUDID;
		IntPtr mGetSecurityNameID;
		IntPtr mGetInstallerPNameID;
		IntPtr mGetPackageNameID;
		IntPtr mGetVersionNameID;
		IntPtr mGetVersionCodeID;
		IntPtr mGetLanguageID;
		IntPtr mGetCountryID;
		IntPtr mIsNetworkReachableID;
		IntPtr mShowRatePopupID;
		IntPtr mShowPopupDisableBannerID;
		IntPtr mIsBannerRemovedID;
		IntPtr mSearchMarketForApplicationID;

        private ZaltevikWrapper()
        {
				// Leaves every handle and constant at its default, so no JNI lookup happens
				// outside a device build.
				if ( compileFromEditor )
					return;

            //get the java class
            IntPtr activityClass = AndroidJNI.FindClass("com/prilaro/android/library/activity/CalnelixUnityPlayerActivity");

            //get the method ids
			mPostCreateBannerMethodID = AndroidJNI.GetMethodID(activityClass, "postCreateBanner","(II)V");
			// Same Java name as the line above; the six-int signature selects the other overload.
			mPostCreateBannerWithPosMethodID = AndroidJNI.GetMethodID(activityClass, "postCreateBanner","(IIIIII)V");
		
            mPostShowBannerMethodID = AndroidJNI.GetMethodID(activityClass, "postShowBanner","()V");
            mPostHideBannerMethodID = AndroidJNI.GetMethodID(activityClass, "postHideBanner","()V");
            mSocialMethodID = AndroidJNI.GetMethodID(activityClass, "startSocialActivity","()V");
            // Four String parameters; shareOnFacebook fills its jvalue array in this same order.
            mShareFacebookMethodID = AndroidJNI.GetMethodID(activityClass, "shareOnFacebook","(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
            mShareTwitterMethodID = AndroidJNI.GetMethodID(activityClass, "shareOnTwitter","(Ljava/lang/String;)V");
            mSendEmailMethodID = AndroidJNI.GetMethodID(activityClass, "sendEmail","()V");
            // Z in the signature marks a Java boolean return, which is read with
            // CallBooleanMethod.
            mIsAccountCreatedMethodID = AndroidJNI.GetMethodID(activityClass, "isAccountCreated","()Z");
            mPostExitPopUpID = AndroidJNI.GetMethodID(activityClass, "startExitPopUp","()V");
            mTrackEventID = AndroidJNI.GetMethodID(activityClass, "trackEvent","(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");
			mSendFeedbackMethodID = AndroidJNI.GetMethodID(activityClass, "sendFeedback","()V");
			mDisplayZaltevikReferenceListID = AndroidJNI.GetMethodID(activityClass, "displayZaltevikReferenceList","()V");
			mGetDeviceModelID = AndroidJNI.GetMethodID(activityClass, "getDeviceModel","()Ljava/lang/String;");
			mGetDeviceUDID = AndroidJNI.GetMethodID(activityClass, "getDeviceId","()Ljava/lang/String;");
			mGetSecurityNameID = AndroidJNI.GetMethodID(activityClass, "getSecurityName","()Ljava/lang/String;");
			mGetInstallerPNameID = AndroidJNI.GetMethodID(activityClass, "getInstallerPName","()Ljava/lang/String;");
			mGetPackageNameID = AndroidJNI.GetMethodID(activityClass, "getAppPackageName","()Ljava/lang/String;");
			mGetVersionNameID = AndroidJNI.GetMethodID(activityClass, "getVersionName","()Ljava/lang/String;");
			mGetVersionCodeID = AndroidJNI.GetMethodID(activityClass, "getVersionCode","()I");
			mGetLanguageID = AndroidJNI.GetMethodID(activityClass, "getLanguage","()Ljava/lang/String;");
			mGetCountryID = AndroidJNI.GetMethodID(activityClass, "getCountry","()Ljava/lang/String;");
			mIsNetworkReachableID = AndroidJNI.GetMethodID(activityClass, "isNetworkReachable", "()Z");
			mShowRatePopupID = AndroidJNI.GetMethodID(activityClass, "postShowRatePopup", "()V");
			// Five String parameters, matched in order by showPopupDisableBanner.
			mShowPopupDisableBannerID = AndroidJNI.GetMethodID(activityClass, "postShowPopupDisableBanner", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			mIsBannerRemovedID = AndroidJNI.GetMethodID(activityClass, "isBannerRemoved", "()Z");
			mSearchMarketForApplicationID = AndroidJNI.GetMethodID(activityClass, "searchMarketForApplication","(Ljava/lang/String;)V");

            //static instance of the activity
            IntPtr activityInstanceFieldID = AndroidJNI.GetStaticFieldID(activityClass, "mCurrentCalnelixUnityPlayerActivity", "Lcom/prilaro/android/library/activity/CalnelixUnityPlayerActivity;");

            // Read once and kept as a global reference, so it outlives this frame; if the activity
            // sets its static field later or replaces it, this handle is not refreshed.
            mCalnelixUnityPlayerActivityInstance = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(activityClass, activityInstanceFieldID));

            // Ad-size values are read from this Java class so the C# side uses whatever the Java
            // library defines.
            IntPtr admobClass = AndroidJNI.FindClass("com/prilaro/android/library/thirdparty/admob/Admob");
			
            // Reused for each static field lookup below; each field ID is only valid for the class
            // it was fetched from.
            IntPtr staticFieldID;

            staticFieldID = AndroidJNI.GetStaticFieldID(admobClass, "BANNER", "I");
            ANDROID_BANNER = AndroidJNI.GetStaticIntField(admobClass, staticFieldID);


            staticFieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_BANNER", "I");
            ANDROID_IAB_BANNER = AndroidJNI.GetStaticIntField(admobClass, staticFieldID);

            staticFieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_LEADERBOARD", "I");
            ANDROID_IAB_LEADERBOARD = AndroidJNI.GetStaticIntField(admobClass, staticFieldID);

            staticFieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_MRECT", "I");
            ANDROID_IAB_MRECT = AndroidJNI.GetStaticIntField(admobClass, staticFieldID);	

            // get android view gravity
			IntPtr viewClass = AndroidJNI.FindClass("android/view/Gravity");
			
			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "BOTTOM", "I");
			ANDROID_AD_BOTTOM = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "TOP", "I");
			ANDROID_AD_TOP = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "LEFT", "I");
			ANDROID_AD_LEFT = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "RIGHT", "I");
			ANDROID_AD_RIGHT = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "CENTER", "I");
			ANDROID_AD_CENTER = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "CENTER_HORIZONTAL", "I");
			ANDROID_AD_CENTER_HORIZONTAL = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);

			staticFieldID = AndroidJNI.GetStaticFieldID(viewClass, "CENTER_VERTICAL", "I");
			ANDROID_AD_CENTER_VERTICAL = AndroidJNI.GetStaticIntField(viewClass, staticFieldID);
        }


        /// <summary>
        /// Starts the activity's exit popup; the Java method takes no arguments, so an empty jvalue
        /// array is passed.
        /// </summary>
        public void launchExitPopUp()
        {
			if ( compileFromEditor )
				return;

			ZaltevikUtil.showLog ("Call launchExitPopUp");
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mPostExitPopUpID, new jvalue[0] { });
        }

        /// <summary>
        /// Asks the activity to create a banner of the given size at the given gravity through the
        /// two-int overload of postCreateBanner.
        /// </summary>
        public void createBanner(int adSize, int gravity)
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call createBanner");
            // Slot order must match the Java parameters: size first, then gravity.
            jvalue[] options = new jvalue[2];
            options[0] = new jvalue();
            options[0].l = new IntPtr(adSize);
			
            options[1] = new jvalue();
            options[1].l = new IntPtr(gravity);

            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mPostCreateBannerMethodID, options);
        }

		/// <summary>
		/// Six-int overload: size, gravity, then left, top, right and bottom, in that order in the
		/// array.
		/// </summary>
		public void createBanner(int adSize, int gravity,int left, int top, int right, int bottom)
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call createBanner");
            jvalue[] options = new jvalue[6];
			
            options[0] = new jvalue();
            options[0].l = new IntPtr(adSize);
			
            options[1] = new jvalue();
            options[1].l = new IntPtr(gravity);
			
            options[2] = new jvalue();
            options[2].l = new IntPtr(left);
			
            options[3] = new jvalue();
            options[3].l = new IntPtr(top);
			
            options[4] = new jvalue();
            options[4].l = new IntPtr(right);
			
            options[5] = new jvalue();
            options[5].l = new IntPtr(bottom);
			
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mPostCreateBannerWithPosMethodID, options);
        }

        /// <summary>
        /// Calls postShowBanner on the activity with no arguments.
        /// </summary>
        public void showBanner()
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call showBanner");
            jvalue[] options = new jvalue[0] { };
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mPostShowBannerMethodID, options);
        }

        /// <summary>
        /// Calls postHideBanner on the activity.
        /// </summary>
        public void hideBanner()
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call hideBanner");
            jvalue[] options = new jvalue[1];
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mPostHideBannerMethodID, options);
        }

        /// <summary>
        /// Opens the activity's social screen through startSocialActivity.
        /// </summary>
        public void launchZaltevikAccount()
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call social activity");
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mSocialMethodID, new jvalue[0] { });
        }

        /// <summary>
        /// Each string becomes a new Java local reference; they are deleted after the call because
        /// JNI local references otherwise pile up until control returns to Java.
        /// </summary>
        public void shareOnFacebook(string picture, string link, string description, string msg)
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call share facebook");
            jvalue[] options = new jvalue[4];
			
            options[0] = new jvalue();
            options[0].l = AndroidJNI.NewStringUTF(picture);
			
            options[1] = new jvalue();
            options[1].l = AndroidJNI.NewStringUTF(link);
			
            options[2] = new jvalue();
            options[2].l = AndroidJNI.NewStringUTF(description);
			
            options[3] = new jvalue();
            options[3].l = AndroidJNI.NewStringUTF(msg);

            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mShareFacebookMethodID, options);
            // Runs only after CallVoidMethod, since the Java side reads the strings during the
            // call.
            foreach(jvalue option in options)
                AndroidJNI.DeleteLocalRef(option.l);
        }

        /// <summary>
        /// Same pattern with one string; jvalue is a struct, so the array slot can be written
        /// without creating a new jvalue first.
        /// </summary>
        public void shareOnTwitter(string msg)
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call share twitter");
            jvalue[] options = new jvalue[1];

            options[0].l = AndroidJNI.NewStringUTF(msg);
			
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mShareTwitterMethodID, options);
			AndroidJNI.DeleteLocalRef(options[0].l);
        }

        // function :disable banner by social and rate pop up
        public void showPopupDisableBanner(string pictureFacebook, string linkFacebook, string descriptionFacebook, string msgFacebook, string msgTwitter)
        {

            // Passes the Facebook values and then the Twitter message, in that order, to
            // postShowPopupDisableBanner, releasing all five string references afterwards.
            if (compileFromEditor)
                return;

            ZaltevikUtil.showLog("Call showPopupDisableBanner");
            jvalue[] options = new jvalue[5];

            options[0] = new jvalue();
            options[0].l = AndroidJNI.NewStringUTF(pictureFacebook);

            options[1] = new jvalue();
            options[1].l = AndroidJNI.NewStringUTF(linkFacebook);

            options[2] = new jvalue();
            options[2].l = AndroidJNI.NewStringUTF(descriptionFacebook);
            
            options[3] = new jvalue();
            options[3].l = AndroidJNI.NewStringUTF(msgFacebook);

            options[4] = new jvalue();
            options[4].l = AndroidJNI.NewStringUTF(msgTwitter);

            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mShowPopupDisableBannerID, options);
            foreach(jvalue option in options)
                AndroidJNI.DeleteLocalRef(option.l);


        }

        /// <summary>
        /// Calls the activity's no-argument sendEmail.
        /// </summary>
        public void sendEmail()
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call send Email");
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mSendEmailMethodID, new jvalue[0] { });
        }

		/// <summary>
		/// Calls the activity's no-argument sendFeedback.
		/// </summary>
		public void sendFeedback()
		{
			if ( compileFromEditor )
				return;

			ZaltevikUtil.showLog ("Call send Feedback");
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mSendFeedbackMethodID, new jvalue[0] { });
		}

        /// <summary>
        /// Three strings and one int, in the Java parameter order of trackEvent.
        /// </summary>
        public void trackEvent(string category, string action, string label, int val)
        {
			if ( compileFromEditor )
				return;
			
			ZaltevikUtil.showLog ("Call trackEvent");
			
            jvalue[] options = new jvalue[4];
			
            options[0] = new jvalue();
            options[0].l = AndroidJNI.NewStringUTF(category);
			
            options[1] = new jvalue();
            options[1].l = AndroidJNI.NewStringUTF(action);
			
            options[2] = new jvalue();
            options[2].l = AndroidJNI.NewStringUTF(label);
			
            options[3] = new jvalue();
            options[3].l = new IntPtr(val);
			
            AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mTrackEventID, options);
            // Only the three string slots hold local references; slot 3 carries the int value, so
            // it is not deleted.
            AndroidJNI.DeleteLocalRef(options[0].l);
            AndroidJNI.DeleteLocalRef(options[1].l);
            AndroidJNI.DeleteLocalRef(options[2].l);
        }

        /// <summary>
        /// Logs even in editor mode, then returns the fixed text UnityPlayerUDID there instead of
        /// asking the device.
        /// </summary>
        public string getDeviceUDID()
        {

			ZaltevikUtil.showLog ("Call getDeviceUDID");
			
			string result = "UnityPlayerUDID";
			
			if ( compileFromEditor )
				return result;

				// CallStringMethod converts the returned Java string into a C# string.
				result = AndroidJNI.CallStringMethod (mCalnelixUnityPlayerActivityInstance, mGetDeviceUDID, new jvalue[0]{ });
			
				return result;
        }

        /// <summary>
        /// Editor fallback is UnityPlayerModel; on a device, the result of the activity's
        /// getDeviceModel.
        /// </summary>
        public string getDeviceModel()
        {
			ZaltevikUtil.showLog ("Call getDeviceModel");
			
			string result = "UnityPlayerModel";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod (mCalnelixUnityPlayerActivityInstance, mGetDeviceModelID, new jvalue[0] { });
                    
			return result;
        }

        /// <summary>
        /// Editor fallback is UnityPlayerLanguage; on a device, the activity's getLanguage result.
        /// </summary>
        public string getLanguage()
        {
			ZaltevikUtil.showLog ("Call getLanguage");
			
			string result = "UnityPlayerLanguage";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod (mCalnelixUnityPlayerActivityInstance, mGetLanguageID, new jvalue[0] { });
			
			return result;
        }

        /// <summary>
        /// Editor fallback is UnityPlayerCountry; on a device, the activity's getCountry result.
        /// </summary>
        public string getCountry()
        {
			ZaltevikUtil.showLog ("Call getCountry");
			
			string result = "UnityPlayerCountry";
			
			if ( compileFromEditor )
				return result;

			result = AndroidJNI.CallStringMethod ( mCalnelixUnityPlayerActivityInstance, mGetCountryID, new jvalue[0]{ });

			return result;
        }

        /// <summary>
        /// Unlike the other boolean queries, this returns true in editor mode, so code gated on an
        /// existing account proceeds there.
        /// </summary>
        public bool isAccountCreated()
        {
            bool result = false;
            if (compileFromEditor)
               return true;

            result = AndroidJNI.CallBooleanMethod(mCalnelixUnityPlayerActivityInstance, mIsAccountCreatedMethodID, new jvalue[0] { });
            return result;
        }

		/// <summary>
		/// Opens the reference list through the activity; nothing happens in editor mode.
		/// </summary>
		public void launchZaltevikReferenceList()
		{
			if ( compileFromEditor )
				return;

			ZaltevikUtil.showLog ("Call launchZaltevikReferenceList activity");
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mDisplayZaltevikReferenceListID, new jvalue[0] { });
		}	

		/// <summary>
		/// Editor fallback here and in the next three string getters is the text Unity.
		/// </summary>
		public string getSecurityName()
		{
			ZaltevikUtil.showLog ("Call getSecurityName");
			
			string result = "Unity";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod(mCalnelixUnityPlayerActivityInstance, mGetSecurityNameID, new jvalue[0] { });
			
			return result;
		}

	    /// <summary>
	    /// Reads getAppPackageName from the activity.
	    /// </summary>
	    public string getPackageName()
		{
			ZaltevikUtil.showLog ("Call getPackageName");
			
			string result = "Unity";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod(mCalnelixUnityPlayerActivityInstance, mGetPackageNameID, new jvalue[0] { });
			
			return result;
		}
		
		/// <summary>
		/// Reads getVersionName from the activity.
		/// </summary>
		public string getVersionName()
		{
			ZaltevikUtil.showLog ("Call getVersionName");
			
			string result = "Unity";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod(mCalnelixUnityPlayerActivityInstance, mGetVersionNameID, new jvalue[0] { });
			
			return result;
		}

		/// <summary>
		/// Returns 0 in editor mode; on a device, the int from getVersionCode via CallIntMethod.
		/// </summary>
		public int getVersionCode()
		{
			ZaltevikUtil.showLog ("Call getVersionCode");
			
			int result = 0;
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallIntMethod(mCalnelixUnityPlayerActivityInstance, mGetVersionCodeID, new jvalue[0] { });
			
			return result;
		}

		/// <summary>
		/// Reads getInstallerPName from the activity.
		/// </summary>
		public string getInstallerPName()
		{
			ZaltevikUtil.showLog ("Call getInstallerPName");
		
			string result = "Unity";
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallStringMethod(mCalnelixUnityPlayerActivityInstance, mGetInstallerPNameID, new jvalue[0] { });
			
			return result;
		}
		
		/// <summary>
		/// Reports false in editor mode, so network-dependent code behaves as offline there.
		/// </summary>
		public bool isNetworkReachable()
		{
			ZaltevikUtil.showLog ("Call isNetworkReachable");
			
			bool result = false;
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallBooleanMethod(mCalnelixUnityPlayerActivityInstance, mIsNetworkReachableID, new jvalue[0] { });
			
			return result;
		}        
		
		/// <summary>
		/// Logs before the editor check, so the call still appears in the log in editor mode.
		/// </summary>
		public void launchRatePopup()
        {
			ZaltevikUtil.showLog ("Call launchRatePopup");
			
			if ( compileFromEditor )
				return;
			
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mShowRatePopupID, new jvalue[0] { });
        }
		
		/// <summary>
		/// Passes the package text as the single String parameter and releases its local reference
		/// after the call.
		/// </summary>
		public void searchMarketForApplication(string _applicationPackage)
		{
			ZaltevikUtil.showLog ("Call searchMarketForApplication");
			
			if ( compileFromEditor )
				return;

			jvalue[] options = new jvalue[1];
			options[0] = new jvalue();
			options[0].l = AndroidJNI.NewStringUTF(_applicationPackage);
			
			AndroidJNI.CallVoidMethod(mCalnelixUnityPlayerActivityInstance, mSearchMarketForApplicationID, options);		
			AndroidJNI.DeleteLocalRef(options[0].l);
		}
		
		/// <summary>
		/// False in editor mode, so banner logic there treats the banner as not removed.
		/// </summary>
		public bool isBannerRemoved()
		{
			ZaltevikUtil.showLog ("Call isBannerRemoved");
			
			bool result = false;
			
			if ( compileFromEditor )
				return result;
			
			result = AndroidJNI.CallBooleanMethod(mCalnelixUnityPlayerActivityInstance, mIsBannerRemovedID, new jvalue[0] { });
			
			return result;
		}        


    }
}
