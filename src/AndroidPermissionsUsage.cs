/*
 * Lazily creates one shared instance that, on Android only, checks for external-storage write
 * permission and, if it is missing, requests both write and read storage permissions and logs the
 * user's answer. InitiatePermissionsUsage runs the check and then the request, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidPermissionsUsage
{
    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

    private static AndroidPermissionsUsage _instance;
    private string[] permissionNames = new string[] { WRITE_STORAGE_PERMISSION, READ_STORAGE_PERMISSION };

    private AndroidPermissionsUsage() { }

    public static AndroidPermissionsUsage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
            return _instance;
        }

    }

    public void InitiatePermissionsUsage()
    {
        bool permissionGranted = CheckPermissions();
        if (!permissionGranted)
        {
            AskForGrantPermissions();

        }
    }

    private bool CheckPermissions()
    {
        // On every other platform this reports granted, so no request is ever made there.
        if (Application.platform != RuntimePlatform.Android)
            return true;

        // Only the write permission is tested here, though the request asks for both.
        return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
    }
    private void AskForGrantPermissions()
    {
        // The callbacks only log, and nothing stores the result, so each later check asks the
        // platform again.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(
              (grantedPermission) => // if permission is granted. 
              {
                  Debug.Log("permissions granted");
              },
              (deniedPermission) => // if permission is denied. 
              {
                  Debug.Log("permissions denied");
              }));
    }
}
