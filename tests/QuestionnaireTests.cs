/*
 * Saves a questionnaire with one question that has image and video files and sizes, reads it into
 * a new object, and checks that the text and media fields come back unchanged. The question text
 * holds an ampersand, which must survive the save format.
 */
using System.IO;
using UniExpQuestionnaire;
using Xunit;

namespace UniExp.Tests
{
    public class QuestionnaireTests
    {
        [Fact]
        public void QuestionnaireSavedReadsBackTheSame()
        {
            UniExpQuestionnaire.UniExpQuestionnaire Saved = new UniExpQuestionnaire.UniExpQuestionnaire();
            Saved.Name = "Media";
            Saved.Description = "See http://lab.example/q";
            UniExpQuestion Question = new UniExpQuestion { SeqNum = 1, VariableName = "Seen", Text = "Did you see R&D?" };
            Question.ImageFile = "a.png";
            Question.ImageWidth = 400;
            Question.ImageHeight = 300;
            Question.VideoFile = "v.mp4";
            Question.VideoWidth = 640;
            Question.VideoHeight = 480;
            Saved.Questions.Add(Question);
            string FileName = Path.GetTempFileName();
            Assert.True(Saved.SaveQuestionnaire(FileName));

            UniExpQuestionnaire.UniExpQuestionnaire Read = new UniExpQuestionnaire.UniExpQuestionnaire();
            Assert.True(Read.ReadQuestionnaire(FileName));
            Assert.Equal("See http://lab.example/q", Read.Description);
            UniExpQuestion Again = Read.Questions[0];
            Assert.Equal("Did you see R&D?", Again.Text);
            // The six media fields are compared in one array, so a mismatch shows them all
            // together.
            Assert.Equal(new object[] { "a.png", 400, 300, "v.mp4", 640, 480 },
                new object[] { Again.ImageFile, Again.ImageWidth, Again.ImageHeight, Again.VideoFile, Again.VideoWidth, Again.VideoHeight });
            File.Delete(FileName);
        }
    }
}
