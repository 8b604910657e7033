/*
 * Carries the outcome of an asynchronous web service call to a *Completed handler. The base class
 * keeps the error, the cancel flag and the user state, and the generic class adds the reply's
 * values, giving the first of them as Result typed by T. Each named subclass only fixes T for one
 * operation: string for most, int for updateLabCaseStatus, and bool for verifyAccount and
 * uploadQuestionnaires. Their internal constructors mean only this assembly creates them.
 */
using System;
using System.ComponentModel;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// The result of an asynchronous web service call, as the proxies' *Completed events hand it
	/// on: reading Result rethrows the call's error.
	/// </summary>
	public class SoapCompletedEventArgs<T> : AsyncCompletedEventArgs
	{
		/// <summary>
		/// The reply values as deserialized; only element 0 is read.
		/// </summary>
		private object[] results;

		internal SoapCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public T Result
		{
			get
			{
				// Throws a TargetInvocationException wrapping Error when the call failed, or an
				// InvalidOperationException when it was cancelled, so results is read only after a
				// successful call.
				this.RaiseExceptionIfNecessary();
				// For the int and bool subclasses this is an unboxing cast, so the element must
				// hold exactly that type.
				return (T)this.results[0];
			}
		}
	}

	public class getRegisteredLabListCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal getRegisteredLabListCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class uploadLabCaseCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal uploadLabCaseCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class casePickupRequestCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal casePickupRequestCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class getLabCaseUploadResponsesCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal getLabCaseUploadResponsesCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class getLabInfoCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal getLabInfoCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class updateLabCaseStatusCompletedEventArgs : SoapCompletedEventArgs<int>
	{
		internal updateLabCaseStatusCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class getAccountBalanceCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal getAccountBalanceCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class makePaymentCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal makePaymentCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class cancelLabCaseCompletedEventArgs : SoapCompletedEventArgs<string>
	{
		internal cancelLabCaseCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class verifyAccountCompletedEventArgs : SoapCompletedEventArgs<bool>
	{
		internal verifyAccountCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}

	public class uploadQuestionnairesCompletedEventArgs : SoapCompletedEventArgs<bool>
	{
		internal uploadQuestionnairesCompletedEventArgs(object[] r, Exception e, bool c, object s) : base(r, e, c, s) { }
	}
}
