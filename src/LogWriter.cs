/*
 * Routes log calls through a delegate bound at construction to a private writer. The writer runs
 * under a lock shared by every instance and sorts messages by level when editor logging is
 * requested.
 */
using UnityEngine;
using System;

public class LogWriter
{
	/// <summary>
	/// Because the lock object is static, writes from all LogWriter instances and threads are
	/// serialized together.
	/// </summary>
	private static readonly object _locker = new object();

	private Action<string, E_LogLevel, bool> _logWriter;

	public LogWriter ()
	{
		try {
            _logWriter = Write;
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
	}

	public void Release() {
	}

	public void WriteLog(string msg, E_LogLevel level, bool writeEditorLog)
	{
	    _logWriter(msg, level, writeEditorLog);
	}
	
	private void Write(string msg, E_LogLevel level, bool writeEditorLog)
	{
        lock (_locker)
        {
		    try
		    {
			    if (writeEditorLog)
			    {
			        switch (level)
			        {
			            case E_LogLevel.DEBUG:
			            case E_LogLevel.INFO:
			                Debug.Log(msg);
			                break;

			            case E_LogLevel.WARNING:
			                Debug.LogWarning(msg);
			                break;

			            case E_LogLevel.ERROR:
			            case E_LogLevel.EXCEPTION:
			            case E_LogLevel.CRITICAL:
			                Debug.LogError(msg);
			                break;

			            default:
			                break;
			        }
			    }
		    }
		    catch (Exception ex)
		    {
		        // Failures inside the writer are reported through Debug.LogError and do not reach
		        // the caller.
		        Debug.LogError(ex.Message);
		    }
        }
	}
}
