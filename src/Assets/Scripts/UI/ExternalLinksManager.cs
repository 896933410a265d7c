/*
 * Keeps the open external-link panels in a single list, reached through a lazily created instance.
 */
using System.Collections.Generic;

namespace FenveFen
{
	// keeps the open panels that hold external links
	public class ExternalLinksManager {

		private static ExternalLinksManager instance;
		public static ExternalLinksManager Instance
		{
			get
			{
				if (instance == null)
					instance = new ExternalLinksManager ();
				return instance;
			}
		}

		private List<IExternalLink> links = new List<IExternalLink> ();

		public void AddLink(IExternalLink link)
		{
			// The Contains check keeps each link once, so a single Remove in DeleteLink takes it
			// out fully.
			if (!links.Contains (link))
				links.Add (link);
		}

		public void DeleteLink(IExternalLink link)
		{
			links.Remove (link);
		}
	}
}
