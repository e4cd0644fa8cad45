/*
 * Reads a DocumentDTO from the XML file at the first argument, converts it to a CandidateDTO with
 * FileDTOConverter using app-settings credentials and the language argument, then writes it as XML
 * to the second path. Returns 0 on success and -1 otherwise.
 */
using DorviFen.Common.Converters;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;
using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;

namespace DorviFen.Common.Parser
{
	class Program
	{
		static int Main(string[] args)
		{
			try
			{
				// Exactly three arguments are required; otherwise nothing is written.
				if (args.Length != 3)
				{
					Console.WriteLine("Wrong number of arguments. You need to specify input, output path and language.");
					return -1;
				}

				var inputPath = args[0];
				var outputPath = args[1];
				var language = args[2];

				var universalSerializer = new XmlSerializer(typeof(DocumentDTO));
				var candidateSerializer = new XmlSerializer(typeof(CandidateDTO));

				DocumentDTO universal;
				using (var reader = new StreamReader(inputPath))
					universal = (DocumentDTO)universalSerializer.Deserialize(reader);

				var user = ConfigurationManager.AppSettings["RecogniContactUserName"];
				var pass = ConfigurationManager.AppSettings["RecogniContactPassword"];

				var converter = new FileDTOConverter(user, pass, language);

				CandidateDTO candidate = converter.ConvertToCandidate(universal);

				// Passing false overwrites any existing output file.
				using (var writer = new StreamWriter(outputPath, false))
					candidateSerializer.Serialize(writer, candidate);

				return 0;
			}
			catch (Exception ex)
			{
				var outputPath = args[1];

				// On failure the output file holds the exception message followed by its stack
				// trace instead of XML.
				File.WriteAllText(outputPath, ex.Message);
				File.AppendAllText(outputPath, ex.StackTrace);
				return -1;
			}
		}
	}
}
