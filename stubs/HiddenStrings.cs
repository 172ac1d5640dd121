// Stand-in for the program's hidden string table: it decodes nothing and holds no text,
// and returns the number it is given as its text.
namespace b5QTE1fsxBsMZH7r5a
{
	public static class jcb9prKQcG6ML63nqj
	{
		public static string XKPIAQKTRX(int id)
		{
			return id.ToString();
		}
	}
}
