namespace FenveFen
{
	// a panel that shows external links
	public interface IExternalLinkView {
	}
}
