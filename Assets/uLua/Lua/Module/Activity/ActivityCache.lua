-- The activities as the server sends them (OperationActivityNotify, OperationActivityExNotify):
-- field 1 a Mission each (1 id, 2 state, 3 progress, 4 completed_time), field 2 the red point.

ActivityCache = {}
ActivityCache.list = { missions = {}, redPoint = 0 }
ActivityCache.exList = { missions = {}, redPoint = 0 }

-- A varint at pos: its value and the position after it.
local function ReadVarint(s, pos)
	local value = 0
	local shift = 1
	while true do
		local b = string.byte(s, pos)
		pos = pos + 1
		value = value + (b % 128) * shift
		if b < 128 then
			return value, pos
		end
		shift = shift * 128
	end
end

-- The fields of one message (varints and length-delimited ones), as tag -> list of values.
local function ReadFields(s)
	local fields = {}
	local pos = 1
	while pos <= #s do
		local key
		key, pos = ReadVarint(s, pos)
		local tag = math.floor(key / 8)
		local value
		if key % 8 == 2 then
			local len
			len, pos = ReadVarint(s, pos)
			value = string.sub(s, pos, pos + len - 1)
			pos = pos + len
		else
			value, pos = ReadVarint(s, pos)
		end
		fields[tag] = fields[tag] or {}
		table.insert(fields[tag], value)
	end
	return fields
end

function ActivityCache.SetActivities(cache, body)
	local fields = ReadFields(body)
	cache.missions = {}
	for _, one in ipairs(fields[1] or {}) do
		local m = ReadFields(one)
		table.insert(cache.missions, {
			id = (m[1] or {0})[1],
			state = (m[2] or {0})[1],
			progress = (m[3] or {0})[1],
			completed_time = (m[4] or {0})[1],
		})
	end
	cache.redPoint = (fields[2] or {0})[1]
end
