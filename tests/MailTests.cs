// Mail: the role's mails (X_Mail's rows) through the client's NetworkManager against the stand-in game server, started
// in-process on loopback.
using DRALEBEX;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class MailTests : ZoneTestBase
{
	GetMailListRsp Mails()
	{
		NetworkManager.Instance.SendCmd(196614u, new GetMailListReq());
		return Await<GetMailListRsp>(196615u);
	}

	// A claimed mail is dropped, as the client drops it, and claimed again names nothing; the second, once read, is deleted.
	[Fact]
	public void ClaimedMailIsDroppedAndASecondMailIsDeleted()
	{
		Connect();
		Assert.NotNull(TouristLogin());
		// The client fetches the list at login, and its model shows the texts that the mails name from that first list on.
		Assert.True(StepUntil(() => MailModel.Instance.listMailInfo.Count == 2));
		Assert.Equal("Welcome", MailModel.Instance.listMailInfo.Find(m => m.reward.Count > 0).title);
		GetMailListRsp list = Mails();
		Assert.Equal(2, list.mail_list.Count);
		PbMail gift = list.mail_list.Find(m => m.attach_list.Count > 0);
		PbMail notice = list.mail_list.Find(m => m.attach_list.Count == 0);
		// The mails name their texts by id; the list carries those texts.
		Assert.Contains(list.text_conf.items, t => t.id == gift.title_id && t.language_EN == "Welcome");

		MailAttachReq claim = new MailAttachReq();
		claim.mail_list.Add(gift.id);
		NetworkManager.Instance.SendCmd(196610u, claim);
		Assert.Equal(new uint[] { gift.id }, Await<MailAttachRsp>(196611u).mail_list);
		Assert.DoesNotContain(Mails().mail_list, m => m.id == gift.id);
		NetworkManager.Instance.SendCmd(196610u, claim);
		Assert.Empty(Await<MailAttachRsp>(196611u).mail_list);

		ReadMailReq read = new ReadMailReq();
		read.mail_id = notice.id;
		NetworkManager.Instance.SendCmd(196608u, read);
		Assert.Equal(0, Await<ReadMailRsp>(196609u).ret.ret);
		DelMailReq del = new DelMailReq();
		del.mail_list.Add(notice.id);
		NetworkManager.Instance.SendCmd(196612u, del);
		Assert.Equal(new uint[] { notice.id }, Await<DelMailRsp>(196613u).mail_list);

		Assert.Empty(Mails().mail_list);
	}
}
