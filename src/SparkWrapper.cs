using UnityEngine;
using zaltevik;

public class SparkWrapper
{
    static private SparkWrapper instance;
    /// <summary>
    /// Never assigned.
    /// </summary>
    static public int ANDROID_AD_CENTER;

    /// <summary>
    /// HomeScreen sets this from the "PREF_AD_ENABLED" pref (0 means ads on). The banner methods
    /// check it before calling Java.
    /// </summary>
    static public bool isAdEnabled = true;

    /// <summary>
    /// Java instance
    /// </summary>
    private System.IntPtr mSparkHomeActivityInstance;

    /// <summary>
    /// Java method ID
    /// </summary>
    private System.IntPtr
        mLaunchSparkAndroidID,
        mCreateBannerID,
        mShowBannerID,
        mHideBannerID,
        mStartIAPDialogID,
        mTrackEventID,
        mActivateAdID,
        mVibrateID,
        mStopVibrationId;

    /// <summary>
    /// Call method of java class
    /// </summary>
    private SparkWrapper()
    {
        // Find class
        System.IntPtr mSparkHomeActivity = AndroidJNI.FindClass("com/prilaro/spark/SparkHomeActivity");

        // Find methods
        mLaunchSparkAndroidID   = AndroidJNI.GetMethodID(mSparkHomeActivity, "startSparkAndroid", "()V");
        // Each ID must match the Java method name and JNI signature exactly, or the lookup fails.
        mCreateBannerID         = AndroidJNI.GetMethodID(mSparkHomeActivity, "createBannerSpark", "()V");
        mShowBannerID           = AndroidJNI.GetMethodID(mSparkHomeActivity, "showBannerSpark", "()V");
        mHideBannerID           = AndroidJNI.GetMethodID(mSparkHomeActivity, "hideBannerSpark", "()V");
        mVibrateID              = AndroidJNI.GetMethodID(mSparkHomeActivity, "vibrate", "()V");
        mStopVibrationId        = AndroidJNI.GetMethodID(mSparkHomeActivity, "stopVibration", "()V");
        // Takes a Java int, so the argument is a single integer.
        mActivateAdID           = AndroidJNI.GetMethodID(mSparkHomeActivity, "activateAd", "(I)V");
        mStartIAPDialogID       = AndroidJNI.GetMethodID(mSparkHomeActivity, "startInAppDialogSpark", "(Ljava/lang/String;)V");
        mTrackEventID           = AndroidJNI.GetMethodID(mSparkHomeActivity, "trackEventSpark", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");

        // Find static field instance
        System.IntPtr fldIdSparkHomeActivity = AndroidJNI.GetStaticFieldID(mSparkHomeActivity, "mCurrentSparkHomeActivity", "Lcom/prilaro/spark/SparkHomeActivity;");
        // Reads the activity instance the Java side keeps in a static field, kept as a global
        // reference so it outlives this frame; if that field is null at this point, every later
        // call targets null.
        mSparkHomeActivityInstance = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(mSparkHomeActivity, fldIdSparkHomeActivity));
    }

    /// <summary>
    /// Lazy singleton: the class, methods and activity are looked up once, on the first call, and
    /// then reused.
    /// </summary>
    static public SparkWrapper getInstance()
    {
        if (instance == null)
        {
            instance = new SparkWrapper();
        }

        return instance;
    }

    #region Spark Service IAP

    public void startInAppDialog(string _itemID)
    {
        ZaltevikUtil.showLog("Call startInAppDialog");
        jvalue[] args = new jvalue[1];
        // Creates a Java string as a local reference to pass as the item ID.
        args[0].l = AndroidJNI.NewStringUTF(_itemID);
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mStartIAPDialogID, args);
        AndroidJNI.DeleteLocalRef(args[0].l);
    }

    #endregion

    /// <summary>
    /// Init and show the native spark
    /// </summary>
    public void launchSparkAndroid()
    {
        ZaltevikUtil.showLog("Call launchSparkAndroid");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mLaunchSparkAndroidID, new jvalue[] { });
    }

    /// <summary>
    /// Init Admob banner
    /// </summary>
    public void createBanner()
    {
        // With ads off, no banner is made; showBanner and hideBanner skip the same way.
        if (!isAdEnabled)
        {
            return;
        }

        ZaltevikUtil.showLog("Call createBanner");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mCreateBannerID, new jvalue[] { });
    }

    #region Spark Service Analytics

    public void trackEvent(string category, string action, string label, int val)
    {
        ZaltevikUtil.showLog("Call trackEvent");
        jvalue[] args = new jvalue[4];

        args[0] = new jvalue();
        args[0].l = AndroidJNI.NewStringUTF(category);

        args[1] = new jvalue();
        args[1].l = AndroidJNI.NewStringUTF(action);

        args[2] = new jvalue();
        args[2].l = AndroidJNI.NewStringUTF(label);

        args[3] = new jvalue();
        // The Java int parameter is passed through the jvalue's object field.
        args[3].l = (System.IntPtr)val;

        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mTrackEventID, args);
        AndroidJNI.DeleteLocalRef(args[0].l);
        AndroidJNI.DeleteLocalRef(args[1].l);
        AndroidJNI.DeleteLocalRef(args[2].l);
    }

    #endregion

    /// <summary>
    /// Show admob banner
    /// </summary>
    public void showBanner()
    {
        if (!isAdEnabled)
        {
            return;
        }

        ZaltevikUtil.showLog("Call showBanner");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mShowBannerID, new jvalue[] { });
    }

    /// <summary>
    /// Hide admob banner
    /// </summary>
    public void hideBanner()
    {
        if (!isAdEnabled)
        {
            return;
        }

        ZaltevikUtil.showLog("Call hideBanner");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mHideBannerID, new jvalue[] { });
    }

    /// <summary>
    /// Activates the ad center.
    /// </summary>
    /// <param name="_activate">If set to <c>true</c> activate.</param>
    public void activateAd(int _activate)
    {
        ZaltevikUtil.showLog("Call activateAd");

        jvalue[] args = new jvalue[1];
        args[0] = new jvalue();
        // Passed as the Java int argument, like val in trackEvent.
        args[0].l = (System.IntPtr)_activate;
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mActivateAdID, args);
    }

    /// <summary>
    /// Vibrate base on permission in manifest
    /// </summary>
    public void vibrate()
    {
        ZaltevikUtil.showLog("Call vibrate");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mVibrateID, new jvalue[] { });
    }

    /// <summary>
    /// Stop vibration base on permission in manifest
    /// </summary>
    public void stopVibration()
    {
        ZaltevikUtil.showLog("Call stopVibration");
        AndroidJNI.CallVoidMethod(mSparkHomeActivityInstance, mStopVibrationId, new jvalue[] { });
    }
}
