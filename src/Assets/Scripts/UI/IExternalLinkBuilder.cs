namespace FenveFen
{
	// registers its links in ExternalLinksManager
	public interface IExternalLinkBuilder {

		void CreateLink();
		void DestroyLink();
	}
}
