/*
 * Runs a console loop that, after each line typed, posts the JSON text of sample.json to the URL
 * named in config.json beside the executable and prints the reply, or any exception's message. The
 * typed text is not sent, and the request still goes out once more for the closing "exit" line.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace APITester
{
  class Program
  {
    private static readonly HttpClient client = new HttpClient();

    static void Main(string[] args)
    {
      string input = "";

      // Testing for null first keeps end of input from throwing in ToLower and ends the loop.
      while (input != null && !input.ToLower().Equals("exit"))
      {
        input = Console.ReadLine();

        string returnString = makeRequest();

        Console.WriteLine(returnString);
      }
    }

    static string makeRequest()
    {
      try
      {
        string configLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        string url = "";

        using (StreamReader r = new StreamReader(configLocation))
        {
          string configJson = r.ReadToEnd();
          JObject configObject = JObject.Parse(configJson);

          // A missing "url" key becomes an empty string, so the check below rejects it.
          url = configObject["url"] != null ? (string)configObject["url"] : "";
        }

        if (String.IsNullOrEmpty(url))
          return "Invalid request URL.";

        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.ContentType = "application/json";
        httpWebRequest.Method = "POST";

        using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
        {
          string requestLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.json");

          using (StreamReader r = new StreamReader(requestLocation))
          {
            string requestJson = r.ReadToEnd();

            streamWriter.Write(requestJson);
            streamWriter.Flush();
            streamWriter.Close();
          }
        }

        object returnObject = new object();

        // A non-success status makes GetResponse throw a WebException, whose message the catch
        // returns.
        HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
        {
          string result = streamReader.ReadToEnd();
          returnObject = JsonConvert.DeserializeObject(result);
        }

        // Json.NET parses the body into a token, so this prints it re-serialized as formatted
        // JSON.
        return returnObject.ToString();
      }
      catch (Exception e)
      {
        return e.Message;
      }
    }
  }
}
