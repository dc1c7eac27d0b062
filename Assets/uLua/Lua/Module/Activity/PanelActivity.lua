-- The activity panel: LuaEntrance.OpenPanel("Activity", "PanelActivity", layer) runs this file and calls PanelActivity_InitView.

PanelActivity = PanelActivity or { go = nil, shown = 0 }

function PanelActivity_InitView(go)
	PanelActivity.go = go
	go.transform:Find("Title"):GetComponent(Text).text = LuaExtTools.GetTextByUpperChar(250018)
	local close = go.transform:Find("BtnClose"):GetComponent(Button)
	close.onClick:RemoveAllListeners()
	close.onClick:AddListener(DelegateFactory.UnityEngine_Events_UnityAction(PanelActivity_Close))
	PanelActivity_Refresh()
end

-- A line per activity the server sent: its id, progress and state.
function PanelActivity_Refresh()
	local go = PanelActivity.go
	if go == nil then
		return
	end
	local missions = ActivityCache.list.missions
	for i, m in ipairs(missions) do
		local item = go.transform:Find("List/Item" .. i)
		item.gameObject:SetActive(true)
		item:GetComponent(Text).text = m.id .. "  " .. m.progress .. "  " .. m.state
	end
	for i = #missions + 1, PanelActivity.shown do
		go.transform:Find("List/Item" .. i).gameObject:SetActive(false)
	end
	PanelActivity.shown = #missions
end

-- Opened by the main view's tips: the tips go on with their next step.
function PanelActivity_ExcuteNextStep()
	LuaMsgPipe.SendToCSharp("ExcuteNextStep", nil)
end

function PanelActivity_Close()
	UIPanelManager.HidePanelByNameFromStack("PanelActivity", false)
end
