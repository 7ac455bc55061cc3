/*
 * Adapts Microsoft.Extensions.Logging calls onto a Serilog logger. Each log call is formatted to a
 * string and sent to the Serilog method of matching severity, and scopes become Serilog LogContext
 * properties.
 */
using System;
using Microsoft.Extensions.Logging;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using EventId = Microsoft.Extensions.Logging.EventId;
using Serilog.Context;

namespace jalvano
{
	public class TestLogger : ILogger
	{
		/// <summary>
		/// May be null. IsEnabled then reports false, and Log returns without writing.
		/// </summary>
		private readonly global::Serilog.ILogger logger;

		public TestLogger(global::Serilog.ILogger logger)
		{
			this.logger = logger;
		}

		public IDisposable BeginScope<TState>(TState state)
		{
			var stateAsString = state.ToString();

			TState stateBind() => state;
			// The state's string form names the pushed property and the state itself is its value.
			// An empty string yields no scope and a null handle.
			return !string.IsNullOrEmpty(stateAsString) ? LogContext.PushProperty(stateAsString, stateBind(), false) : null;
		}

		/// <summary>
		/// The cast relies on matching numeric order, from Trace 0 to Verbose 0 up to Critical 5 to
		/// Fatal 5. None is excluded before the cast.
		/// </summary>
		public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None && (logger?.IsEnabled((global::Serilog.Events.LogEventLevel)logLevel) ?? false);

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
			if (logger is null)
			{
				return;
			}

			string message = formatter(state, exception);

			// Critical maps to Serilog Fatal. None and any unknown level write nothing.
			switch (logLevel)
			{
				case LogLevel.Trace:
					if (exception is null)
					{
						logger.Verbose(message);
					}
					else
					{
						logger.Verbose(exception, message);
					}

					break;
				case LogLevel.Debug:
					if (exception is null)
					{
						logger.Debug(message);
					}
					else
					{
						logger.Debug(exception, message);
					}

					break;
				case LogLevel.Information:
					if (exception is null)
					{
						logger.Information(message);
					}
					else
					{
						logger.Information(exception, message);
					}

					break;
				case LogLevel.Warning:
					if (exception is null)
					{
						logger.Warning(message);
					}
					else
					{
						logger.Warning(exception, message);
					}

					break;
				case LogLevel.Error:
					if (exception is null)
					{
						logger.Error(message);
					}
					else
					{
						logger.Error(exception, message);
					}

					break;
				case LogLevel.Critical:
					if (exception is null)
					{
						logger.Fatal(message);
					}
					else
					{
						logger.Fatal(exception, message);
					}

					break;
				case LogLevel.None:
				default:
					break;
			}
		}
	}
}
