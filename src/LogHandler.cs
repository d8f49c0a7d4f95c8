/*
 * Forwards exceptions and failed assertions to HandleExceptionCallback. They come from Unity's log
 * stream, subscribed between Initialize and Uninitialize, and from direct AddException calls;
 * other log types are ignored.
 */
using System;
using System.Diagnostics;
using UnityEngine;

//日志处理单例，用于处理未处理的异常捕获
public class LogHandler : Singleton<LogHandler>
{
	public Action<string, string> HandleExceptionCallback;

	//事件绑定
	protected override void Initialize()
	{
		Application.logMessageReceived += LogCallback;
	}

	//事件解绑
	protected override void Uninitialize()
	{
		Application.logMessageReceived -= LogCallback;
	}

	public void AddException(System.Exception ex)
	{
		LogCallback (ex.Message, ex.StackTrace, LogType.Exception);
		
		// LogError logs with the Error type, which LogCallback filters out, so the exception is
		// not forwarded twice.
		UnityEngine.Debug.LogError(ex);
	}

	public void AddException(string condition)
	{
		LogCallback(condition, new StackTrace().ToString(), LogType.Exception);
	}

	public void AddException(string condition, string stackTrace)
	{
		LogCallback(condition, stackTrace, LogType.Exception);
	}

	//回调函数
	private void LogCallback(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Assert)
		{
			if (HandleExceptionCallback != null)
			{
				HandleExceptionCallback(condition, stackTrace);
			}
		}
	}
}
