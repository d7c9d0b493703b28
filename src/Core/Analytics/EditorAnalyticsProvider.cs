/*
 * Writes analytics events to the Unity console and sends them nowhere else. SendEvent tries
 * Design, Resource, Error and Business in that order and dispatches to a private overload that
 * formats one message. Errors go to LogError and the rest to Log. Any other event type returns
 * false, unlike the AppsFlyer provider, and the lifecycle methods do nothing.
 */
using System.Collections.Generic;
using Zaltanix.Core.Game.Utils.ExtensionMethods;

namespace Zaltanix.Core.Analytics
{
	public class EditorAnalyticsProvider : IAnalyticsProvider
	{
		public void Initialize ()
		{
		}

		public void SetUserId (string userId)
		{
		}

		public void SetCurrencyCode (string currencyCode)
		{
		}

		public void Resume ()
		{
		}

		/// <summary>
		/// The calls below bind to the private overloads because each argument has a concrete
		/// static type rather than IEvent; passing the IEvent itself would call this method again.
		/// </summary>
		public bool SendEvent (IEvent analyticsEvent)
		{
			DesignEvent designEvent = analyticsEvent as DesignEvent;
			ResourceEvent resourceEvent = analyticsEvent as ResourceEvent;
			ErrorEvent errorEvent = analyticsEvent as ErrorEvent;
			BusinessEvent businessEvent = analyticsEvent as BusinessEvent;

			if (designEvent != null)
			{
				return SendEvent(designEvent);
			}

			if (resourceEvent != null)
			{
				return SendEvent(resourceEvent);
			}

			if (errorEvent != null)
			{
				return SendEvent(errorEvent);
			}

			if (businessEvent != null)
			{
				return SendEvent(businessEvent);
			}

			return false;
		}

		/// <summary>
		/// Example without categories: name "Buy", parameters {id: "7"} and Value 2 log
		/// "#Analytics#[Design -&gt; Buy]", then "id:7" and "2" on separate lines.
		/// </summary>
		private bool SendEvent (DesignEvent designEvent)
		{
			string finalMessage;
			if (designEvent.Categories != null)
				finalMessage = string.Format("#Analytics#[Design -> {0}/{1}]", designEvent.Categories.ToReadableString("/"), designEvent.Name);
			else
				finalMessage = string.Format("#Analytics#[Design -> {0}]", designEvent.Name);

			if (designEvent.Parameters != null)
			{
				foreach (KeyValuePair<string, string> param in designEvent.Parameters)
				{
					finalMessage += "\n" + param.Key + ":" + param.Value;
				}
			}

			if (designEvent.Value.HasValue)
			{		
				finalMessage += "\n" + designEvent.Value;
			}
		
			UnityEngine.Debug.Log(finalMessage);
			
			return true;
		}

		private bool SendEvent (ResourceEvent resourceEvent)
		{
		
			// Any operation other than Addition shows a minus sign. Example: Substraction of 50
			// "gems" for item "shop_item" of type "upgrade" logs "#Analytics#[Resource -> -50 gems
			// in shop_item (upgrade)".
			string sign = resourceEvent.OperationType == ResourceEvent.EType.Addition ? "+" : "-";
			string final = string.Format("#Analytics#[Resource -> {0}{1} {2} in {3} ({4})",
				sign,
				resourceEvent.ResourceAmount,
				resourceEvent.ResourceType,
				resourceEvent.ItemId,
				resourceEvent.ItemType
			);
			
			UnityEngine.Debug.Log(final);
		
			return true;
		}

		/// <summary>
		/// Name and message go to LogError, so they show as console errors; Severity is not used.
		/// </summary>
		private bool SendEvent (ErrorEvent errorEvent)
		{
			string final = string.Format("#Analytics#[Error -> {0}: {1}",
				errorEvent.Name,
				errorEvent.Message
			);
			UnityEngine.Debug.LogError(final);
			return true;
		}

		/// <summary>
		/// Logs the price text as supplied in PriceString, not the numeric Price.
		/// </summary>
		private bool SendEvent (BusinessEvent businessEvent)
		{
		
			string final = string.Format("#Analytics#[Business -> Purchased {0} ({1}) for {2} "
				, businessEvent.ItemId
				, businessEvent.ItemType
				, businessEvent.PriceString
			);
			UnityEngine.Debug.Log(final);

			return true;
		}

		public void Pause ()
		{
		}
	}
}
