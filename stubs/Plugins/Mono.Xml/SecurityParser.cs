// Stand-in for Mono's internal Mono.Xml.SecurityParser: reads XML text (with System.Xml) into a System.Security.SecurityElement tree.
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		private SecurityElement mRoot;

		public SecurityParser()
		{
		}

		/// <summary>
		/// Parses the whole text; the root element and its descendants become SecurityElements with
		/// their attributes and text escaped the way SecurityElement stores them. Malformed XML throws XmlException.
		/// </summary>
		public void LoadXml(string xml)
		{
			mRoot = null;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.IgnoreWhitespace = true;
			using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
			{
				SecurityElement current = null;
				System.Collections.Generic.Stack<SecurityElement> open = new System.Collections.Generic.Stack<SecurityElement>();
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							SecurityElement element = new SecurityElement(reader.Name);
							if (reader.HasAttributes)
							{
								while (reader.MoveToNextAttribute())
									element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
								reader.MoveToElement();
							}
							if (current == null)
								mRoot = element;
							else
								current.AddChild(element);
							if (!reader.IsEmptyElement)
							{
								open.Push(element);
								current = element;
							}
							break;
						}
						case XmlNodeType.EndElement:
							open.Pop();
							current = open.Count > 0 ? open.Peek() : null;
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
							if (current != null)
							{
								StringBuilder text = new StringBuilder();
								if (current.Text != null)
									text.Append(current.Text);
								text.Append(SecurityElement.Escape(reader.Value));
								current.Text = text.ToString();
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// The root element of the last LoadXml, or null before any.
		/// </summary>
		public SecurityElement ToXml()
		{
			return mRoot;
		}
	}
}
