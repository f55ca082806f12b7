/*
 * Holds a prefix that callers prepend to their log messages.
 */
using UnityEngine;

public class UnityConstants {

  public static string LOG_TAG = "com.obrito.rradnetworkmediation >> ";
  
}
