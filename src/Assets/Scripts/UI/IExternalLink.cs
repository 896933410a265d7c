namespace FenveFen
{
	// a link kept by ExternalLinksManager
	public interface IExternalLink {

		bool IsStatic { get; }

		// refresh the link: false hides it
		void Show(bool param);
	}
}
